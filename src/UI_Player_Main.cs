using UnityEngine;
using UnityEngine.UI;

using System.Collections;

/// <summary>
/// HUD for the player, with the mouse-over panel, the form panel and the health/mana and exp text
/// templates.
/// </summary>
public class UI_Player_Main : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Element_Perks;
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;

	private Transform UI_Mouse_Over_Info;
	private Transform UI_Form_Info;
	private Text UI_Text_Mouse_Over_Info;
	private Text UI_Text_Form_Info;
	private Text UI_Text_Health_Mana_Info;
	private Text UI_Text_Exp_Level_Info;

	private string UI_Text_Refresh_Type;
	private string UI_Text_Edited;
	private bool UI_Refreshing;

	/// <summary>
	/// Update re-hides a panel every frame while its flag is true. Clearing the flag does not show
	/// the panel; only ShowHide* does.
	/// </summary>
	public bool UI_MouseOverInfo_Hidden;
	public bool UI_FormInfo_Hidden;

	/*Start function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/start-function
		
		Called before the first frame update only if the script instance is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			When placed on asset(s), make sure the asset(s) are either an active or in an active GameObject! If it
			is not, start will not be run until it is active. Good way to think of it is that the asset is asleep
			and start is the "morning routine", so it won't perform its start function until it is "awake"
	*/
	public virtual void Start () {
		player_Stats = (GameInfo_Player_Stats) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		player_Elements_Combos = (GameInfo_Elements_Combos) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos));
		player_Element_Perks = (GameInfo_Player_Element_Perks) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Element_Perks));
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Lvls_Perks));

		UI_Mouse_Over_Info = this.transform.FindChild ("Panel_Mouse_Over_Info");
		UI_Form_Info = this.transform.FindChild ("Panel_Form_Info");

		// The health/mana and exp Text objects are templates read by RefreshLoop, so their
		// placeholder tokens must stay in them.
		UI_Text_Mouse_Over_Info = (Text) UI_Mouse_Over_Info.GetComponentInChildren (typeof(Text));
		UI_Text_Form_Info = (Text) UI_Form_Info.GetComponentInChildren (typeof(Text));
		UI_Text_Health_Mana_Info = (Text) this.transform.FindChild ("Text_Health_Mana_Info").GetComponent (typeof(Text));
		UI_Text_Exp_Level_Info = (Text) this.transform.FindChild ("Text_Exp_Level_Info").GetComponent (typeof(Text));

		// This also sets both Hidden flags, which Update then enforces.
		ShowHideFormInfo (false);
		ShowHideMouseOverInfo (false);
	}// END of Start function

	/*Update function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/update-function
		
		Update is called every frame, if the MonoBehaviour is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			n/a
	*/
	public virtual void Update() {
		if (UI_MouseOverInfo_Hidden == true) {
			if (UI_Mouse_Over_Info.gameObject.activeSelf == true) {
				UI_Mouse_Over_Info.gameObject.SetActive (false);
			}
		}

		if (UI_FormInfo_Hidden == true) {
			if (UI_Form_Info.gameObject.activeSelf == true) {
				UI_Form_Info.gameObject.SetActive (false);
			}
		}
	}// END of Update function

	/*UI_SwitchForms function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void UI_SwitchForms() {
		// CheckCombo sets combo. Null means this pair has no form, and nothing changes.
		player_Elements_Combos.CheckCombo(player_Elements_Combos.element_1, player_Elements_Combos.element_2);
		if (player_Elements_Combos.combo != null) {
			// The new form is spawned before the old player is destroyed, while its position can
			// still be read.
			Instantiate(player_Elements_Combos.combo, player_Stats.gameObject_Player.transform.position, Quaternion.identity);
			player_Elements_Combos.SwitchForm();
			Destroy(player_Stats.gameObject_Player);
		}
	}// END of UI_SwitchForms function

	/*SetTextMouseOver function:
		
		Parameters:
			text: string

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void SetTextMouseOver(string text) {
		// Clearing the flag stops any running RefreshLoop before its next write, so it won't
		// overwrite this text.
		UI_Refreshing = false;
		UI_Text_Mouse_Over_Info.text = text;
	}// END of SetTextMouseOver function

	/*SetTextFormInfo function:
		
		Parameters:
			text: string

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void SetTextFormInfo(string text) {
		UI_Text_Form_Info.text = text;
	}// END of SetTextFormInfo function

	/*ShowHealthManaInfo function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowHealthManaInfo() {
		// Refreshing continues until SetTextMouseOver or ShowElementInfo clears UI_Refreshing.
		UI_Text_Refresh_Type = "Health/Mana";
		UI_Refreshing = true;
		StartCoroutine (RefreshLoop ());
	}// END of ShowHealthManaInfo function

	/*ShowExpLevelsInfo function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowExpLevelsInfo() {
		// If a loop is already running, changing the type makes it render exp/levels from its next
		// tick.
		UI_Text_Refresh_Type = "Exp/Levels";
		UI_Refreshing = true;
		StartCoroutine (RefreshLoop ());
	}// END of ShowExpLevelsInfo function

	/*ShowHideMouseOverInfo function:
		
		Parameters:
			toggle: bool

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowHideMouseOverInfo(bool toggle) {
		if (toggle == false) {
			UI_MouseOverInfo_Hidden = true;
			UI_Mouse_Over_Info.gameObject.SetActive (false);
		} else if(toggle == true) {
			UI_MouseOverInfo_Hidden = false;
			UI_Mouse_Over_Info.gameObject.SetActive (true);
		}
	}// END of ShowHideMouseOverInfo function

	/*ShowHideFormInfo function:
		
		Parameters:
			toggle: bool

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowHideFormInfo(bool toggle) {
		if (toggle == false) {
			UI_FormInfo_Hidden = true;
			UI_Form_Info.gameObject.SetActive (false);
		} else if(toggle == true) {
			UI_FormInfo_Hidden = false;
			UI_Form_Info.gameObject.SetActive (true);
		}		
	}// END of ShowHideFormInfo function

	/*ShowElementInfo function:
		
		Parameters:
			element_Slot: int

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowElementInfo(int element_Slot) {
		UI_Refreshing = false;
		// Set 1 uses entries 0 and 1 and set 2 uses entries 2 and 3. Any other set or slot leaves
		// the text unchanged.
		if (player_Elements_Combos.element_Set == 1) {
			if (element_Slot == 1) {
				UI_Text_Mouse_Over_Info.text = player_Element_Perks.element_UI_Info_Array[0];
			} else if (element_Slot == 2) {
				UI_Text_Mouse_Over_Info.text = player_Element_Perks.element_UI_Info_Array[1];
			}
		} else if (player_Elements_Combos.element_Set == 2) {
			if (element_Slot == 1) {
				UI_Text_Mouse_Over_Info.text = player_Element_Perks.element_UI_Info_Array[2];
			} else if (element_Slot == 2) {
				UI_Text_Mouse_Over_Info.text = player_Element_Perks.element_UI_Info_Array[3];
			}
		}
	}// END of ShowElementInfo function

	/*DropElement function:
		
		Parameters:
			element_Slot: int

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void DropElement(int element_Slot) {
		// Only a non-empty slot numbered 1 or 2 is dropped; anything else does nothing.
		if (element_Slot == 1 && player_Elements_Combos.element_1 != string.Empty) {
			player_Elements_Combos.DropElement (1);	
		} else if (element_Slot == 2 && player_Elements_Combos.element_2 != string.Empty) {
			player_Elements_Combos.DropElement (2);
		}
	}// END of DropElement function

	/*RefreshLoop function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual IEnumerator RefreshLoop() {
		// The flag is checked only after each 0.5 s wait, so a cleared flag ends the loop with no
		// further write.
		while (UI_Refreshing == true) {
			if (UI_Text_Refresh_Type == "Health/Mana") {
				// The template is read fresh each tick and never overwritten, so its tokens
				// survive; only the mouse-over text receives the result.
				UI_Text_Edited = UI_Text_Health_Mana_Info.text;
				UI_Text_Edited = UI_Text_Edited.Replace ("HP_CURRENT", player_Stats.health_Current.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("HP_MAX", player_Stats.health_Max.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("HEAL_RATE", player_Stats.heal_Rate.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("MANA_CURRENT", player_Stats.mana_Current.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("MANA_MAX", player_Stats.mana_Max.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("REGEN_RATE", player_Stats.regen_Rate.ToString ());

				UI_Text_Mouse_Over_Info.text = UI_Text_Edited;

				// WaitForSeconds uses scaled time, so while timeScale is 0 the text stops
				// refreshing.
				yield return new WaitForSeconds (0.5f);			
			} else if (UI_Text_Refresh_Type == "Exp/Levels") {
				UI_Text_Edited = UI_Text_Exp_Level_Info.text;
				// Shows the experience still needed, for example exp_Lvl_Up 100 and exp 35 gives
				// 65.
				UI_Text_Edited = UI_Text_Edited.Replace ("EXP_NEEDED", (player_Lvls_Perks.exp_Lvl_Up - player_Lvls_Perks.exp).ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("ELEMENTAL_LVL", player_Lvls_Perks.lvl_Elemental.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("HEROIC_LVL", player_Lvls_Perks.lvl_Heroic.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("ARCANE_LVL", player_Lvls_Perks.lvl_Arcane_Legend.ToString ());
				UI_Text_Edited = UI_Text_Edited.Replace ("PERK_POINTS", player_Lvls_Perks.perk_Points.ToString ());

				UI_Text_Mouse_Over_Info.text = UI_Text_Edited;

				yield return new WaitForSeconds (0.5f);
			}
		}
	}// END of RefreshLoop function
}// END of UI_Player_Main class
