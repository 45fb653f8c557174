using UnityEngine;
using UnityEngine.UI;

//**************************************************************
//***Purpose: Level, experience, and perks		   		   ****
//**************************************************************

[System.Serializable]
public class LevelsPerksExp 
{
	//Experience
	public int exp;

	//Perk Points
	public int perk_Points;

	//Player levels
	public int lvl_Elemental;
	public int lvl_Heroic;
	public int lvl_Arcane_Legend;

	//Effectiveness of perks are based on perk level
	//Defenses - Max: 20
	public int perk_Max_Health, perk_Heal_Rate, perk_Max_Mana, perk_Regen_Rate, perk_General_Damage;

    //Element Specialization - Max: 3
    public int perk_Fire_Spec, perk_Water_Spec, perk_Plant_Spec, perk_Rock_Spec, perk_Air_Spec, perk_Arcane_Spec, perk_Pure_Light_Spec, perk_Vile_Darkness_Spec;

    //Other Element Affinity - Max: 3
    public int perk_Ice_Spec, perk_Electricity_Spec, perk_Explosive_Spec, perk_Sticky_Spec, perk_Mechanical_Spec, perk_Poison_Spec;

	//perks enabled:
	public bool perks_Enabled;

	//Set defaults for player
	public LevelsPerksExp () 
	{
	}

}

/// <summary>
/// Fields of this class, LevelsPerksExp and PlayerOptions make up the binary save format. Renaming
/// or retyping them means files written before no longer match.
/// </summary>
[System.Serializable]
public class TempData
{
    public string save_World_Seed_Temp;

    public int game_Difficulty;

    public string world_Selected;

    //Set default values
    public TempData()
    {
    }
}

/// <summary>
/// The two volume levels written to playerOptions.dat and pushed back through UpdateOptions on
/// load.
/// </summary>
[System.Serializable]
public class PlayerOptions
{
    public float sound_Effects_Volume;

    public float sound_Music_Volume;

    //Set default values
    public PlayerOptions()
    {
    }
}
