/*
 * Chooses the Water spell form by loading a Resources prefab into the combo field of
 * GameInfo_Elements_Combos, deciding from element_2 alone. Empty means a single Water cast;
 * otherwise Fire, Water, Plant and Arcane are checked as substrings in order. Start must run
 * before CheckCombo.
 */
using UnityEngine;

public class GameInfo_Element_Combos_Water : MonoBehaviour {
	
	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Elements_Combos player_Elements_Combos;
	
	public void Start ()
	{
		//Get Scripts
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
	}
	
	//Loadout Casting Elements...
	public void CheckCombo (string element_1, string element_2)
	{
		// Water+Fire and Water+Plant load the same SteamJet and Growth prefabs as the Fire and
		// Plant handlers, so either element order yields one form.
		if (element_2 == string.Empty) //Not a double element spell...
			player_Elements_Combos.combo = Resources.Load("Prefabs/Forms/Water/Form_Water_WaterBurst");
		else if (element_2.Contains("Fire"))
			player_Elements_Combos.combo = Resources.Load("Prefabs/Forms/Fire/Form_FireWater_SteamJet");
		else if (element_2.Contains("Water"))
			player_Elements_Combos.combo = Resources.Load("Prefabs/Forms/Water/Form_Water_TidalWave");
		else if (element_2.Contains("Plant"))
			player_Elements_Combos.combo = Resources.Load("Prefabs/Forms/Water/Form_WaterPlant_Growth");
		else if (element_2.Contains("Arcane"))
			player_Elements_Combos.combo = Resources.Load("Prefabs/Forms/Arcane/Form_WaterArcane_SeaElemental");
	}
}
