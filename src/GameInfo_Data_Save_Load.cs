/*
 * Saves the player's achievements, elements, levels and perks, temporary world data and sound
 * options as binary files under Unity's persistent data path, and reads most of them back at
 * startup. Start looks up five components on the "GameInfo_Scripts_Holder" object and then loads
 * four categories. OnDestroy and loss of focus save five categories, including TempData, which
 * Load has no branch for. Save and Load each branch on a category string and copy fields between a
 * live component and a serializable data object. Load gives each formatter a SaveDataBinder, so a
 * file can only deserialize as the type it is expected to hold.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GameInfo_Data_Save_Load : MonoBehaviour {

	/// <summary>
	/// Start fills these five references from the holder object, and every Save and Load branch
	/// dereferences them, so Start must have run before either method is called.
	/// </summary>
	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Achievements player_Achievements;
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Element_Perks;
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	/// <summary>
	/// Start never looks this one up, so it must already be assigned before Start if
	/// playerOptions.dat exists, because Load("PlayerOptions") and every Save("PlayerOptions") read
	/// it.
	/// </summary>
	public GameInfo_Player_Options player_Options;
	
	/// <summary>
	/// The lookups must come before the Load calls that use them; if the holder object is not
	/// found, GameObject.Find returns null and the GetComponent call throws, so no load happens at
	/// all.
	/// </summary>
	public void Start () {
		//Get Scripts
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		player_Achievements = (GameInfo_Achievements)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Achievements));
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
		player_Element_Perks = (GameInfo_Player_Element_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Element_Perks));	
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks));			
		
		// If a Load throws (for example on a corrupt file or one the binder rejects), the rest of
		// Start is skipped, so a bad achievements.dat stops the elements, levels and options from
		// loading.
		Load ("Achievements");
		Load ("Elements");
		Load ("LevelsPerksExp");
		Load ("PlayerOptions");
	}
	
	/// <summary>
	/// Saves run in the same order as in OnApplicationFocus, so the files on disk reflect the
	/// component values at the moment the object is destroyed.
	/// </summary>
	public void OnDestroy () {
		Save ("Achievements");
		Save ("Elements");
		Save ("LevelsPerksExp");
		Save ("TempData");
		Save ("PlayerOptions");
	}
	
	/// <summary>
	/// Only losing focus (focus == false) triggers a save; regaining focus does nothing, so
	/// progress is written out whenever the app goes to the background.
	/// </summary>
	public void OnApplicationFocus ( bool focus ) {
		if (!focus) {
			Save ("Achievements");
			Save ("Elements");
			Save ("LevelsPerksExp");
			Save ("TempData");
			Save ("PlayerOptions");
		}
	}
	
	/// <summary>
	/// An unrecognised type string matches no branch and writes nothing; each matching branch
	/// replaces its whole file rather than appending.
	/// </summary>
	public void Save (string type) {
		
		//Save Achievements
		if (type == "Achievements") {
			
			//Creat file...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// File.Create truncates any existing file; `using var` disposes the stream when the
			// branch ends, and the explicit Close below releases it earlier, right after
			// serializing.
			using var file = System.IO.File.Create (Application.persistentDataPath + "/achievements.dat");
			
			Achievements data = new Achievements ();
			data.world_Fire_Achievements = player_Achievements.world_Fire_Achievements;
			
			formatter.Serialize (file, data);
			file.Close ();
			
			print ("Saved achievements...");
			
		} else if (type == "Elements" && player_Stats.health_Current > 0) {
			
			//Creat file...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// This branch only runs while player_Stats.health_Current is above zero; at zero or
			// below, Save("Elements") does nothing and the previous elements.dat stays as it was.
			using var file = System.IO.File.Create (Application.persistentDataPath + "/elements.dat");
			
			Elements data = new Elements ();
			data.element_1 = player_Elements_Combos.element_1;
			data.element_2 = player_Elements_Combos.element_2;
			data.element_3 = player_Elements_Combos.element_3;
			data.element_4 = player_Elements_Combos.element_4;
			data.element_Set = player_Elements_Combos.element_Set;
			// Each of the first four rarity colours is stored as four strings in r, g, b, a order,
			// so element_Rarity_Array must hold at least four entries. For example, Color(1, 0.5,
			// 0, 1) is written as "1", "0.5", "0", "1". float.ToString and float.Parse in Load
			// both use the current culture, so the strings read back correctly when the culture
			// settings match.
			data.element_Stats_Array = player_Element_Perks.element_Stats_Array;
			//convert color to string and save it
			data.element_Rarity_Array_1[0] = player_Element_Perks.element_Rarity_Array[0].r.ToString();
			data.element_Rarity_Array_1[1] = player_Element_Perks.element_Rarity_Array[0].g.ToString();
			data.element_Rarity_Array_1[2] = player_Element_Perks.element_Rarity_Array[0].b.ToString();
			data.element_Rarity_Array_1[3] = player_Element_Perks.element_Rarity_Array[0].a.ToString();
			data.element_Rarity_Array_2[0] = player_Element_Perks.element_Rarity_Array[1].r.ToString();
			data.element_Rarity_Array_2[1] = player_Element_Perks.element_Rarity_Array[1].g.ToString();
			data.element_Rarity_Array_2[2] = player_Element_Perks.element_Rarity_Array[1].b.ToString();
			data.element_Rarity_Array_2[3] = player_Element_Perks.element_Rarity_Array[1].a.ToString();
			data.element_Rarity_Array_3[0] = player_Element_Perks.element_Rarity_Array[2].r.ToString();
			data.element_Rarity_Array_3[1] = player_Element_Perks.element_Rarity_Array[2].g.ToString();
			data.element_Rarity_Array_3[2] = player_Element_Perks.element_Rarity_Array[2].b.ToString();
			data.element_Rarity_Array_3[3] = player_Element_Perks.element_Rarity_Array[2].a.ToString();
			data.element_Rarity_Array_4[0] = player_Element_Perks.element_Rarity_Array[3].r.ToString();
			data.element_Rarity_Array_4[1] = player_Element_Perks.element_Rarity_Array[3].g.ToString();
			data.element_Rarity_Array_4[2] = player_Element_Perks.element_Rarity_Array[3].b.ToString();
			data.element_Rarity_Array_4[3] = player_Element_Perks.element_Rarity_Array[3].a.ToString();
			data.element_UI_Info_Array = player_Element_Perks.element_UI_Info_Array;

			// The file holds only an Elements object; Load binds it back to exactly that type.
			formatter.Serialize (file, data);
			file.Close ();
			
			print ("Saved elements...");
			
		//Save Level, Perks, Exp
		} else if (type == "LevelsPerksExp") {
			
			//Creat file...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// Every field is copied by hand, so a new level or perk field has to be added to
			// LevelsPerksExp, to this branch and to the matching Load branch, or it will silently
			// not persist.
			using var file = System.IO.File.Create (Application.persistentDataPath + "/playerLvlsPerksExp.dat");
			
			LevelsPerksExp data = new LevelsPerksExp();
			data.exp = player_Lvls_Perks.exp;
			data.perk_Points = player_Lvls_Perks.perk_Points;
			data.lvl_Elemental = player_Lvls_Perks.lvl_Elemental;
			data.lvl_Heroic = player_Lvls_Perks.lvl_Heroic;
			data.lvl_Arcane_Legend = player_Lvls_Perks.lvl_Arcane_Legend;
			data.perk_Max_Health = player_Lvls_Perks.perk_Max_Health;
			data.perk_Heal_Rate = player_Lvls_Perks.perk_Heal_Rate;
			data.perk_Max_Mana = player_Lvls_Perks.perk_Max_Mana;
			data.perk_Regen_Rate = player_Lvls_Perks.perk_Regen_Rate;
			data.perk_General_Damage = player_Lvls_Perks.perk_General_Damage;
			data.perk_Fire_Spec = player_Lvls_Perks.perk_Fire_Spec;
			data.perk_Water_Spec = player_Lvls_Perks.perk_Water_Spec;
			data.perk_Plant_Spec = player_Lvls_Perks.perk_Plant_Spec;
			data.perk_Rock_Spec = player_Lvls_Perks.perk_Rock_Spec;
			data.perk_Air_Spec = player_Lvls_Perks.perk_Air_Spec;
			data.perk_Arcane_Spec = player_Lvls_Perks.perk_Arcane_Spec;
			data.perk_Pure_Light_Spec = player_Lvls_Perks.perk_Pure_Light_Spec;
			data.perk_Vile_Darkness_Spec = player_Lvls_Perks.perk_Vile_Darkness_Spec;
			data.perk_Ice_Spec = player_Lvls_Perks.perk_Ice_Spec;
			data.perk_Electricity_Spec = player_Lvls_Perks.perk_Electricity_Spec;
			data.perk_Explosive_Spec = player_Lvls_Perks.perk_Explosive_Spec;
			data.perk_Sticky_Spec = player_Lvls_Perks.perk_Sticky_Spec;
			data.perk_Mechanical_Spec = player_Lvls_Perks.perk_Mechanical_Spec;
			data.perk_Poison_Spec = player_Lvls_Perks.perk_Poison_Spec;
			data.perks_Enabled = player_Lvls_Perks.perks_Enabled;
			
			formatter.Serialize (file, data);
			file.Close ();	
			
			print ("Saved lvl, perks, and exp...");
			
		//Save temp player data (decouple from elementals)
		} else if (type == "TempData") {
			
			//Creat file...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// Only the world seed and difficulty are kept here; Load has no TempData branch, so
			// this file is written but not read back by this class.
			using var file = System.IO.File.Create (Application.persistentDataPath + "/tempData.dat");
			
			TempData data = new TempData();
			data.save_World_Seed_Temp = player_Stats.save_World_Seed_Temp;
			data.game_Difficulty = player_Stats.game_Difficulty;
			
			formatter.Serialize (file, data);
			file.Close ();	
			
			print ("Saved temp data...");
			
		} else if (type == "PlayerOptions") {

			//Creat file...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// Only the two volume values are persisted; any other field of player_Options is not
			// saved by this branch.
			using var file = System.IO.File.Create (Application.persistentDataPath + "/playerOptions.dat");
			
			PlayerOptions data = new PlayerOptions();
			data.sound_Effects_Volume = player_Options.sound_Effects_Volume;
			data.sound_Music_Volume = player_Options.sound_Music_Volume;
			
			formatter.Serialize (file, data);
			file.Close ();	
			
			print ("Saved player options...");		
			
		}
		
	}
	
	/// <summary>
	/// Each branch needs both a matching type and an existing file; when the file is missing, the
	/// later conditions fail on the type check, so nothing is loaded and the component keeps its
	/// current values.
	/// </summary>
	public void Load (String type) {
		
		//Load Achievements
		if (type == "Achievements" && System.IO.File.Exists(Application.persistentDataPath + "/achievements.dat")) {
			
			//Load File...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// The binder rejects any type name in the stream other than Achievements and throws
			// SerializationException before an object is built.
			formatter.Binder = new SaveDataBinder (typeof(Achievements));
			// FileMode.Open throws if the file disappears between the Exists check and this call.
			using var file = System.IO.File.Open (Application.persistentDataPath + "/achievements.dat", System.IO.FileMode.Open);
			Achievements data = (Achievements)formatter.Deserialize(file);
			file.Close ();
			
			player_Achievements.world_Fire_Achievements = data.world_Fire_Achievements;
			
			print ("Loaded achievements...");
			
		} else if (type == "Elements" && System.IO.File.Exists(Application.persistentDataPath + "/elements.dat")) {
			
			//Load File...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			formatter.Binder = new SaveDataBinder (typeof(Elements));
			using var file = System.IO.File.Open (Application.persistentDataPath + "/elements.dat", System.IO.FileMode.Open);
			Elements data = (Elements)formatter.Deserialize(file);
			file.Close ();
			
			player_Elements_Combos.element_1 = data.element_1;
			player_Elements_Combos.element_2 = data.element_2;
			player_Elements_Combos.element_3 = data.element_3;
			player_Elements_Combos.element_4 = data.element_4;
			player_Elements_Combos.element_Set = data.element_Set;
			// Assignments happen one at a time, so if any stored rarity string is missing or not a
			// number, float.Parse throws and the combo and stats fields above are already
			// overwritten while the rarity and UI fields are not.
			player_Element_Perks.element_Stats_Array = data.element_Stats_Array;
			//convert string to color and load it
			player_Element_Perks.element_Rarity_Array[0] = new Color(float.Parse(data.element_Rarity_Array_1[0]), float.Parse(data.element_Rarity_Array_1[1]), float.Parse(data.element_Rarity_Array_1[2]), float.Parse(data.element_Rarity_Array_1[3]));
			// Index 1 is rebuilt from element_Rarity_Array_2, the same pairing Save uses, offset
			// by one.
			player_Element_Perks.element_Rarity_Array[1] = new Color(float.Parse(data.element_Rarity_Array_2[0]), float.Parse(data.element_Rarity_Array_2[1]), float.Parse(data.element_Rarity_Array_2[2]), float.Parse(data.element_Rarity_Array_2[3]));
			player_Element_Perks.element_Rarity_Array[2] = new Color(float.Parse(data.element_Rarity_Array_3[0]), float.Parse(data.element_Rarity_Array_3[1]), float.Parse(data.element_Rarity_Array_3[2]), float.Parse(data.element_Rarity_Array_3[3]));
			player_Element_Perks.element_Rarity_Array[3] = new Color(float.Parse(data.element_Rarity_Array_4[0]), float.Parse(data.element_Rarity_Array_4[1]), float.Parse(data.element_Rarity_Array_4[2]), float.Parse(data.element_Rarity_Array_4[3]));
			player_Element_Perks.element_UI_Info_Array = data.element_UI_Info_Array;		
			
			print ("Loaded elements...");
		
		//Load Level, Perks, Exp
		} else if (type == "LevelsPerksExp" && System.IO.File.Exists(Application.persistentDataPath + "/playerLvlsPerksExp.dat")) {
			
			//Load File...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// Only LevelsPerksExp may be bound from this file.
			formatter.Binder = new SaveDataBinder (typeof(LevelsPerksExp));
			using var file = System.IO.File.Open (Application.persistentDataPath + "/playerLvlsPerksExp.dat", System.IO.FileMode.Open);
			LevelsPerksExp data = (LevelsPerksExp)formatter.Deserialize(file);
			file.Close ();
		
			// This copies back the same fields, in the same order, as the LevelsPerksExp branch of
			// Save.
			player_Lvls_Perks.exp = data.exp;
			player_Lvls_Perks.perk_Points = data.perk_Points;
			player_Lvls_Perks.lvl_Elemental = data.lvl_Elemental;
			player_Lvls_Perks.lvl_Heroic = data.lvl_Heroic;
			player_Lvls_Perks.lvl_Arcane_Legend = data.lvl_Arcane_Legend;
			player_Lvls_Perks.perk_Max_Health = data.perk_Max_Health;
			player_Lvls_Perks.perk_Heal_Rate = data.perk_Heal_Rate;
			player_Lvls_Perks.perk_Max_Mana = data.perk_Max_Mana;
			player_Lvls_Perks.perk_Regen_Rate = data.perk_Regen_Rate;
			player_Lvls_Perks.perk_General_Damage = data.perk_General_Damage;
			player_Lvls_Perks.perk_Fire_Spec = data.perk_Fire_Spec;
			player_Lvls_Perks.perk_Water_Spec = data.perk_Water_Spec;
			player_Lvls_Perks.perk_Plant_Spec = data.perk_Plant_Spec;
			player_Lvls_Perks.perk_Rock_Spec = data.perk_Rock_Spec;
			player_Lvls_Perks.perk_Air_Spec = data.perk_Air_Spec;
			player_Lvls_Perks.perk_Arcane_Spec = data.perk_Arcane_Spec;
			player_Lvls_Perks.perk_Pure_Light_Spec = data.perk_Pure_Light_Spec;
			player_Lvls_Perks.perk_Vile_Darkness_Spec = data.perk_Vile_Darkness_Spec;
			player_Lvls_Perks.perk_Ice_Spec = data.perk_Ice_Spec;
			player_Lvls_Perks.perk_Electricity_Spec = data.perk_Electricity_Spec;
			player_Lvls_Perks.perk_Explosive_Spec = data.perk_Explosive_Spec;
			player_Lvls_Perks.perk_Sticky_Spec = data.perk_Sticky_Spec;
			player_Lvls_Perks.perk_Mechanical_Spec = data.perk_Mechanical_Spec;
			player_Lvls_Perks.perk_Poison_Spec = data.perk_Poison_Spec;
			player_Lvls_Perks.perks_Enabled = data.perks_Enabled;
			
			print ("Loaded lvl, perks, and exp...");
			
		//Load Player Options
		} else if (type == "PlayerOptions" && System.IO.File.Exists(Application.persistentDataPath + "/playerOptions.dat")) {
			
			//Load File...
			var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			// Only PlayerOptions may be bound from this file.
			formatter.Binder = new SaveDataBinder (typeof(PlayerOptions));
			using var file = System.IO.File.Open (Application.persistentDataPath + "/playerOptions.dat", System.IO.FileMode.Open);
			PlayerOptions data = (PlayerOptions)formatter.Deserialize(file);
			file.Close ();
			
			player_Options.sound_Effects_Volume = data.sound_Effects_Volume;
			player_Options.sound_Music_Volume = data.sound_Music_Volume;
			// UpdateOptions runs only after both volumes are assigned, so it sees the loaded
			// values together.
			player_Options.UpdateOptions();
			
			print ("Loaded player options...");
		}
	}
}

// Only lets a save file resolve the type that it holds.
public sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder {

	/// <summary>
	/// This is the one type that this binder lets the stream resolve.
	/// </summary>
	private Type save_Type;

	public SaveDataBinder (Type type) {
		save_Type = type;
	}

	/// <summary>
	/// Every type name the formatter asks about is compared with save_Type.FullName; the assembly
	/// name is ignored, and a name that differs at all, even only by namespace, throws instead of
	/// binding.
	/// </summary>
	public override Type BindToType (string assemblyName, string typeName) {
		if (typeName != save_Type.FullName)
			throw new System.Runtime.Serialization.SerializationException ("Unexpected type in saved data: " + typeName);
		return save_Type;
	}
}
