/*
 * Tracks experience and three tiers of levels, grants perk points on level-ups, and turns perk
 * point counts into player stat values. Update runs every frame: it recomputes the experience
 * threshold, levels up, shows the perks panel while points remain, and starts delayed floating
 * "LEVEL UP!" text. ActivatePerks writes base stats plus perk bonuses into the shared player stats
 * component, then asks it to refresh its UI. Awake loads the floating text prefab, and Start
 * resolves the scene objects Update needs before the first frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameInfo_Player_Lvls_Perks : MonoBehaviour {

	private GameInfo_Player_Stats player_Stats;
	private GameObject player_UI;

	private Slider ui_Slider_Exp;
	private Transform ui_Panel_Perks;
	private GameObject ui_Exp_Lvl_Text;

	public int exp;
	public int exp_Lvl_Up;
	public int perk_Points;
	public int lvl_Elemental;
	public int lvl_Heroic;
	public int lvl_Arcane_Legend;
	
	public int perk_Max_Health;
	public int perk_Heal_Rate;
	public int perk_Max_Mana;
	public int perk_Regen_Rate;
	public int perk_General_Damage;
	public int perk_Fire_Spec;
	public int perk_Water_Spec;
	public int perk_Plant_Spec;
	public int perk_Rock_Spec;
	public int perk_Air_Spec;
	public int perk_Arcane_Spec;
	public int perk_Pure_Light_Spec;
	public int perk_Vile_Darkness_Spec;
	public int perk_Ice_Spec;
	public int perk_Electricity_Spec;
	public int perk_Explosive_Spec;
	public int perk_Sticky_Spec;
	public int perk_Mechanical_Spec;
	public int perk_Poison_Spec;
	
	public bool perks_Enabled;
	
	public void Awake() {
		ui_Exp_Lvl_Text = Resources.Load("Prefabs/UI/Text_Exp_Lvl") as GameObject;
	}

	/// <summary>
	/// Lookups happen before the yield so that Update, which reads the slider and panel, has them
	/// on its first frame; perks are applied one frame later.
	/// </summary>
	public IEnumerator Start() {

		player_Stats = GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
		player_UI = GameObject.Find ("UI_Canvas_Player");
		ui_Slider_Exp = player_UI.transform.FindChild ("Slider_Exp_Bar").GetComponent (typeof(Slider)) as Slider;
		ui_Panel_Perks = player_UI.transform.FindChild ("Button_Perks/Panel_Perks");

		perks_Enabled = true;

		yield return null;

		StartCoroutine (ActivatePerks ());
	}
		 	
	public void Update () {

		
		ui_Slider_Exp.value = exp;
		ui_Slider_Exp.maxValue = exp_Lvl_Up;
		// The threshold is 100 times the elemental level, so level 3 needs 300 exp. At level 0 the
		// threshold is 0, so the first frame raises the level to 1, which the check below keeps
		// silent.
		exp_Lvl_Up = 100 * lvl_Elemental;

		// Only one branch fires per frame, and the tier roll-overs are checked only while exp is
		// below the threshold. Reaching elemental level 100 resets it to 1 and grants 5 points;
		// reaching heroic level 10 resets it to 0 and grants 10.
		if (exp >= exp_Lvl_Up) {
			lvl_Elemental++;
			perk_Points++;
			// Exp beyond the threshold is discarded rather than carried over.
			exp = 0;
			if (lvl_Elemental != 1)
				StartCoroutine (SpawnExpLvlGainDelay ("LEVEL UP!", 0.5f));
		}
		else if (lvl_Elemental >= 100) {
			lvl_Heroic++;
			lvl_Elemental = 1;
			perk_Points += 5;
			StartCoroutine (SpawnExpLvlGainDelay ("LEVEL UP!", 0.5f));
		}
		else if (lvl_Heroic >= 10) {
			lvl_Arcane_Legend++;
			lvl_Heroic = 0;
			perk_Points += 10;
			StartCoroutine (SpawnExpLvlGainDelay ("LEVEL UP!", 0.5f));
		}
		
		if (perk_Points > 0 && ui_Panel_Perks.gameObject.activeSelf == false)
			ui_Panel_Perks.gameObject.SetActive (true);
		
		if (perk_Points == 0 && ui_Panel_Perks.gameObject.activeSelf == true)
			ui_Panel_Perks.gameObject.SetActive (false);
		
	}

	public void SpawnExpLvlGain(string text) {
		
		GameObject spawned_Text = null;
		
		// The prefab needs Text and Rigidbody components; each copy gets an upward impulse of 5
		// and is destroyed after 3 seconds.
		spawned_Text = Instantiate(ui_Exp_Lvl_Text, player_Stats.gameObject_Player.transform.position, Quaternion.identity) as GameObject;
		spawned_Text.GetComponent<Text>().text = text;
		spawned_Text.GetComponent<Rigidbody>().AddForce (new Vector3(0, 5, 0), ForceMode.Impulse);
		Destroy (spawned_Text, 3);
		
	}

	public IEnumerator SpawnExpLvlGainDelay(string text, float delay) {
		
		yield return new WaitForSeconds (delay);
		
		GameObject spawned_Text_Delay = null;
		
		spawned_Text_Delay = Instantiate(ui_Exp_Lvl_Text, player_Stats.gameObject_Player.transform.position, Quaternion.identity) as GameObject;
		spawned_Text_Delay.GetComponent<Text>().text = text;
		spawned_Text_Delay.GetComponent<Rigidbody>().AddForce (new Vector3(0, 5, 0), ForceMode.Impulse);
		Destroy (spawned_Text_Delay, 3);
		
	}
	
	/// <summary>
	/// Base values are assigned outright, so 3 max-health perks give 100 + 3×2 = 106. Damage
	/// values, however, are added onto whatever damage_Amount already holds, so each call adds them
	/// again. Type checks use substring matching, so a type naming several elements gets each
	/// matching bonus.
	/// </summary>
	public IEnumerator ActivatePerks() {
		
		if (perks_Enabled == true) {
			
			player_Stats.health_Max = 100 + (perk_Max_Health * 2);
			player_Stats.heal_Rate = 5 + (perk_Heal_Rate);
			player_Stats.mana_Max = 100 + (perk_Max_Mana * 2);
			player_Stats.regen_Rate = 10 + (perk_Regen_Rate);
			
			yield return null;
			
			player_Stats.damage_Amount = player_Stats.damage_Amount + perk_General_Damage;
			
			if (player_Stats.damage_Type.Contains ("Fire")) {
				player_Stats.damage_Amount = player_Stats.damage_Amount + perk_Fire_Spec;
				player_Stats.damage_Status_Amount = player_Stats.damage_Status_Amount + perk_Fire_Spec;
				player_Stats.damage_Status_Time = player_Stats.damage_Status_Time + perk_Fire_Spec;
			}
			if (player_Stats.damage_Type.Contains ("Water")) {
				player_Stats.damage_Amount = player_Stats.damage_Amount + perk_Water_Spec;
				player_Stats.heal_Rate = player_Stats.heal_Rate + perk_Water_Spec;
			}
			if (player_Stats.damage_Type.Contains ("Plant")) {
				player_Stats.damage_Amount = player_Stats.damage_Amount + perk_Plant_Spec;
				player_Stats.heal_Rate = player_Stats.heal_Rate + perk_Plant_Spec;
			}
			if (player_Stats.damage_Type.Contains ("Arcane")) {
				player_Stats.damage_Amount = player_Stats.damage_Amount + perk_Arcane_Spec;
				player_Stats.mana_Max = player_Stats.mana_Max + (perk_Arcane_Spec * 2);
				player_Stats.regen_Rate = player_Stats.regen_Rate + perk_Arcane_Spec;
			}
			
		}
		
		else if (perks_Enabled == false) {
			
			// With perks disabled, only the four base stats are reset; damage values are left as
			// they are.
			player_Stats.health_Max = 100;
			player_Stats.heal_Rate = 5;
			player_Stats.mana_Max = 100;
			player_Stats.regen_Rate = 10;
			
		}
		
		yield return null;
		
		player_Stats.UpdateUIInfo();
		
	}
	
}
