/*
 * Drives the perk screen's panels. Start caches the shared GameInfo_Player_Lvls_Perks, the three
 * panels, their texts and two UI sounds, and keeps the header's template text. UpdateSceneInfo
 * rebuilds the points line and the header from that template. SetTextMouseOver fills a perk
 * description's placeholders with the current perk values. UsePerkPoints spends points on the perk
 * named by its caller, plays a select or error sound, and refreshes the points line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

using UnityEngine.UI;

public class UI_Perks_Main : MonoBehaviour {
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	private Transform UI_Mouse_Over_Info, UI_Perk_Points, UI_Upper_Text;
	private Text UI_Text_Mouse_Over_Info, UI_Text_Perk_Points_Info, UI_Text_Upper_Text;

	private AudioClip sound_Select, sound_Error;

	public string upper_Text_Temp;

	void Start () {
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks));
		UI_Mouse_Over_Info = transform.FindChild("Panel_Mouse_Over_Info");
		UI_Perk_Points = transform.FindChild("Panel_Perk_Points_Info");
		UI_Upper_Text = transform.FindChild("Panel_Upper_Text");
		UI_Text_Mouse_Over_Info = (Text)UI_Mouse_Over_Info.GetComponentInChildren(typeof(Text));
		UI_Text_Perk_Points_Info = (Text)transform.FindChild("Panel_Perk_Points_Info/Text_Perk_Points_Info").GetComponent(typeof(Text));
		UI_Text_Upper_Text = (Text)transform.FindChild("Panel_Upper_Text/Text_Upper").GetComponent(typeof(Text));
		sound_Select = (AudioClip)Resources.Load("Sounds/UI_Select");
		sound_Error = (AudioClip)Resources.Load("Sounds/UI_Error");

		// The raw header with its placeholders is saved once, so later updates can substitute
		// again. Otherwise the placeholders would be gone after the first UpdateSceneInfo.
		upper_Text_Temp = UI_Text_Upper_Text.text;
	}

	public virtual void UpdateSceneInfo() {
		UI_Text_Perk_Points_Info.text = "<b>" + player_Lvls_Perks.perk_Points + "</b> Points available";

		// Restores the template before replacing. For example, "EXP / NXTLVL" with exp 40 and
		// exp_Lvl_Up 100 becomes "40 / 100".
		UI_Text_Upper_Text.text = upper_Text_Temp;
		UI_Text_Upper_Text.text = UI_Text_Upper_Text.text.Replace("EXP", player_Lvls_Perks.exp.ToString());
		UI_Text_Upper_Text.text = UI_Text_Upper_Text.text.Replace("NXTLVL", player_Lvls_Perks.exp_Lvl_Up.ToString());
		UI_Text_Upper_Text.text = UI_Text_Upper_Text.text.Replace("ELVL", player_Lvls_Perks.lvl_Elemental.ToString());
		UI_Text_Upper_Text.text = UI_Text_Upper_Text.text.Replace("HLVL", player_Lvls_Perks.lvl_Heroic.ToString());
		UI_Text_Upper_Text.text = UI_Text_Upper_Text.text.Replace("ALVL", player_Lvls_Perks.lvl_Arcane_Legend.ToString());
	}

	public virtual void SetTextMouseOver(string text) {
		// Only the first heading found is handled. Max Health and Max Mana show double their perk
		// value, e.g. perk_Max_Health 3 shows 6. Arcane's MAX is ten times the perk, e.g. 2 gives
		// 20. Text without a known heading is shown unchanged.
		if(text.Contains("General Damage")) text = text.Replace("DMG", player_Lvls_Perks.perk_General_Damage.ToString());
		else if(text.Contains("Max Health")) text = text.Replace("AMT", (player_Lvls_Perks.perk_Max_Health * 2).ToString());
		else if(text.Contains("Heal Rate")) text = text.Replace("AMT", player_Lvls_Perks.perk_Heal_Rate.ToString());
		else if(text.Contains("Max Mana")) text = text.Replace("AMT", (player_Lvls_Perks.perk_Max_Mana * 2).ToString());
		else if(text.Contains("Mana Regen")) text = text.Replace("AMT", player_Lvls_Perks.perk_Regen_Rate.ToString());
		else if(text.Contains("Fire Specialization")) text = text.Replace("AMT", player_Lvls_Perks.perk_Fire_Spec.ToString());
		else if(text.Contains("Water Specialization")) { text = text.Replace("DMG", player_Lvls_Perks.perk_Water_Spec.ToString()); text = text.Replace("AMT", player_Lvls_Perks.perk_Water_Spec.ToString()); }
		else if(text.Contains("Plant Specialization")) { text = text.Replace("DMG", player_Lvls_Perks.perk_Plant_Spec.ToString()); text = text.Replace("AMT", player_Lvls_Perks.perk_Plant_Spec.ToString()); }
		else if(text.Contains("Arcane Specialization")) { text = text.Replace("DMG", player_Lvls_Perks.perk_Arcane_Spec.ToString()); text = text.Replace("AMT", player_Lvls_Perks.perk_Arcane_Spec.ToString()); text = text.Replace("MAX", (player_Lvls_Perks.perk_Arcane_Spec * 10).ToString()); }

		UI_Text_Mouse_Over_Info.text = text;
	}

	// Show or hide individual panels
	public virtual void ShowHidePanels(bool toggle) {
		// All three panels always share one active state.
		if(toggle == false) { UI_Mouse_Over_Info.gameObject.SetActive(false); UI_Perk_Points.gameObject.SetActive(false); UI_Upper_Text.gameObject.SetActive(false); }
		else if(toggle == true) { UI_Mouse_Over_Info.gameObject.SetActive(true); UI_Perk_Points.gameObject.SetActive(true); UI_Upper_Text.gameObject.SetActive(true); }
	}

	// Use perk points for perks
	public virtual void UsePerkPoints(string perk) {
		// With zero points the method does nothing: no sound and no message.
		if(player_Lvls_Perks.perk_Points > 0) {
			GetComponent<AudioSource>().clip = sound_Select;
			// The first name match decides the perk, and its cost must be covered: 30 for
			// Heal_Rate and Regen_Rate, 25 for General_Damage and each Spec, 1 for Max_Health and
			// Max_Mana. For example, 20 points and "Fire_Spec" falls to the last branch, as does
			// an unrecognized name. That branch swaps in the error clip and returns before the
			// points line is refreshed.
			if(perk.Contains("Heal_Rate") && player_Lvls_Perks.perk_Points >= 30) { player_Lvls_Perks.perk_Points -= 30; player_Lvls_Perks.perk_Heal_Rate += 1;		GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Regen_Rate") && player_Lvls_Perks.perk_Points >= 30) { player_Lvls_Perks.perk_Points -= 30; player_Lvls_Perks.perk_Regen_Rate += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("General_Damage") && player_Lvls_Perks.perk_Points >= 25) { player_Lvls_Perks.perk_Points -= 25; player_Lvls_Perks.perk_General_Damage += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Fire_Spec") && player_Lvls_Perks.perk_Points >= 25) { player_Lvls_Perks.perk_Points -= 25; player_Lvls_Perks.perk_Fire_Spec += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Water_Spec") && player_Lvls_Perks.perk_Points >= 25) { player_Lvls_Perks.perk_Points -= 25; player_Lvls_Perks.perk_Water_Spec += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Plant_Spec") && player_Lvls_Perks.perk_Points >= 25) { player_Lvls_Perks.perk_Points -= 25; player_Lvls_Perks.perk_Plant_Spec += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Arcane_Spec") && player_Lvls_Perks.perk_Points >= 25) { player_Lvls_Perks.perk_Points -= 25; player_Lvls_Perks.perk_Arcane_Spec += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Max_Health") && player_Lvls_Perks.perk_Points >= 1) { player_Lvls_Perks.perk_Points -= 1; player_Lvls_Perks.perk_Max_Health += 1;	GetComponent<AudioSource>().Play(); }
			else if(perk.Contains("Max_Mana") && player_Lvls_Perks.perk_Points >= 1) { player_Lvls_Perks.perk_Points -= 1; player_Lvls_Perks.perk_Max_Mana += 1;	GetComponent<AudioSource>().Play(); }
			else { StartCoroutine(NotEnoughPerkPoints());		GetComponent<AudioSource>().clip = sound_Error;		GetComponent<AudioSource>().Play(); return; }

			// Shows the count left after a successful purchase.
			UI_Text_Perk_Points_Info.text = "<b>" + player_Lvls_Perks.perk_Points + "</b> Points available";
		}
	}

	// Notify player for not enough perk points
	public virtual IEnumerator NotEnoughPerkPoints() {
		UI_Text_Perk_Points_Info.text = "<b>Not enough perk points</b>";
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the message stays until
		// time runs again.
		yield return new WaitForSeconds(3f);
		// Reads perk_Points after the wait, so any change made in the meantime is shown.
		UI_Text_Perk_Points_Info.text = "<b>" + player_Lvls_Perks.perk_Points + "</b> Points available";
	}
}
