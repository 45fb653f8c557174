/*
 * Runs the perks pause menu. ShowHideMenu opens or closes the panel and pauses or resumes the game
 * through Time.timeScale. ReturnToGame closes the menu and releases using_UI. When coming from the
 * perk screen it also swaps back to the player canvas and rebuilds the player object at its last
 * position. It then reapplies element perks, retargets the camera and refreshes the element slot
 * models. DisablePerks flips perks_Enabled and the button label to match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

public class UI_Perks_Menu : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Element_Perks;
	private GameObject camera_Main;
	private Canvas UI_Canvas_Player, UI_Canvas_Perks;
	private UI_Player_Element_Slots UI_PlayerElementSlots;
	private Transform UI_Panel_Perks_Menu;
	private Text UI_Text_Perks_Bonuses;
	private Vector3 player_Last_Position;

	IEnumerator Start () {
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks));
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
		player_Element_Perks = (GameInfo_Player_Element_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Element_Perks));
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
		UI_Canvas_Player = (Canvas)GameObject.Find("UI_Canvas_Player").GetComponent(typeof(Canvas));
		UI_Canvas_Perks = (Canvas)GameObject.Find("UI_Canvas_Perks").GetComponent(typeof(Canvas));
		UI_PlayerElementSlots = GameObject.Find("UI_Canvas_Player").GetComponent<UI_Player_Element_Slots>();
		UI_Panel_Perks_Menu = transform.FindChild("Panel_Perks_Menu");
		UI_Text_Perks_Bonuses = (Text)transform.FindChild("Panel_Perks_Menu/Button_Perk_Bonuses/Text_Perk_Bonuses").GetComponent(typeof(Text));
		
		// perks_Enabled is read only on the next frame, after every Start of the first frame has
		// run.
		yield return null;

		if(player_Lvls_Perks.perks_Enabled == true)
			UI_Text_Perks_Bonuses.text = "Disable Perk Bonuses";
		else
			UI_Text_Perks_Bonuses.text = "Enable Perk Bonuses";
	}

	// Show or hide menu
	public virtual void ShowHideMenu(bool toggle) {
		// Passing true while the panel is open closes it, so true acts as a toggle. Time.timeScale
		// 0 pauses the game while the menu is open.
		if(toggle == true && UI_Panel_Perks_Menu.gameObject.activeSelf == true) { UI_Panel_Perks_Menu.gameObject.SetActive(false); Time.timeScale = 1f; }
		else if(toggle == false) { UI_Panel_Perks_Menu.gameObject.SetActive(false); Time.timeScale = 1f; }
		else if(toggle == true) { UI_Panel_Perks_Menu.gameObject.SetActive(true); Time.timeScale = 0f; }
	}

	// Reset UI
	public virtual void ReturnToGame(bool from_Other_Menu) {
		// Without another menu, only the pause menu is closed.
		if(from_Other_Menu == false) { ShowHideMenu(false); player_Stats.using_UI = false; }
		else if(from_Other_Menu == true) {
			ShowHideMenu(false);
			player_Stats.using_UI = false;

			// Switches back from the perks canvas to the player canvas.
			UI_Canvas_Player.enabled = true;
			UI_Canvas_Perks.enabled = false;

			// The position is captured before the player object is destroyed, because it is needed
			// for the new instance.
			player_Last_Position = player_Stats.gameObject_Player.transform.position;

			// FakeSwitchForm brackets the destroy-and-instantiate pair, and both calls keep that
			// order around it.
			player_Elements_Combos.FakeSwitchForm();
			Destroy(player_Stats.gameObject_Player);
			// Spawns the current combo prefab at the saved position with no rotation.
			Instantiate(player_Elements_Combos.combo, player_Last_Position, Quaternion.identity);
			player_Elements_Combos.FakeSwitchForm();

			// Only element_Set 1 or 2 starts element perks; any other value starts none.
			if(player_Elements_Combos.element_Set == 1) {
				StartCoroutine(player_Element_Perks.ActivatePerks(1));
			}else if(player_Elements_Combos.element_Set == 2) {
				StartCoroutine(player_Element_Perks.ActivatePerks(2));
			}

			camera_Main.SendMessage("ChangeTrackingTarget", "Player", SendMessageOptions.DontRequireReceiver);
			player_Stats.using_UI = false;

			// Old slot models are removed before new ones are built for the respawned player.
			UI_PlayerElementSlots.RemoveUIElementModels();
			UI_PlayerElementSlots.UpdateUIElementModels();
		}

		// Runs in both branches, so level perks are reapplied whenever the menu closes this way.
		StartCoroutine(player_Lvls_Perks.ActivatePerks());
	}

	// Disable/enable perks
	public virtual void DisablePerks() {
		// The label always names the action a click will take next, the opposite of the current
		// state.
		if(player_Lvls_Perks.perks_Enabled == true) {
			player_Lvls_Perks.perks_Enabled = false;
			UI_Text_Perks_Bonuses.text = "Enable Perk Bonuses";
		}else {
			player_Lvls_Perks.perks_Enabled = true;
			UI_Text_Perks_Bonuses.text = "Disable Perk Bonuses";
		}
	}
}
