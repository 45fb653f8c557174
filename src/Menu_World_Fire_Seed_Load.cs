/*
 * Shows saved fire-world seeds five slots at a time and lets the player load or delete one. Start
 * loads worldFireSeeds.dat, or creates it with an empty list. It then reads tempData.dat and, for
 * a fire world, binds world_Seed_Array to that list and draws the first page. UpdateSaveSlots
 * pages with seeds_Index and records each slot's array position. SetLoadWorld uses those positions
 * to pick a seed, which LoadWorld hands to the difficulty menu, or which DeleteWorld removes
 * before rewriting the file and redrawing.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_World_Fire_Seed_Load : MonoBehaviour
{
	Menu_Game_Difficulty menu_Difficulty;

	Button ui_Button_Load;
	Button ui_Button_Delete;

	Text ui_Save_1;
	Text ui_Save_2;
	Text ui_Save_3;
	Text ui_Save_4;
	Text ui_Save_5;
	
	/// <summary>
	/// Array positions shown in slots 1 to 5; -1 marks an empty slot, which SetLoadWorld ignores.
	/// </summary>
	int save_1_Index;
	int save_2_Index;
	int save_3_Index;
	int save_4_Index;
	int save_5_Index;

	/// <summary>
	/// After Start this is the same array object as loaded_World_Fire_Seeds_Array, so DeleteWorld's
	/// in-place shifting changes both arrays until world_Seed_Array is replaced.
	/// </summary>
	public string[] world_Seed_Array;
	/// <summary>
	/// Records which save list world_Seed_Array came from; DeleteWorld assigns the list into the
	/// file only when this is "World_Fire".
	/// </summary>
	string original_Array;

	public string[] loaded_World_Fire_Seeds_Array;
	public string[] temp_World_Seeds_Array;
	
	/// <summary>
	/// Array position of the last entry a Next page reached, or the list length when the page ran
	/// out; Prev and Delete recompute it from save_1_Index.
	/// </summary>
	public int seeds_Index;
	
	string seed_Selected;
	int save_Slot_Selected;
	
	/// <summary>
	/// Read and write cursors for DeleteWorld's shift loop.
	/// </summary>
	int index_1;
	int index_2;
	
	public virtual void Start()
	{
		menu_Difficulty = (Menu_Game_Difficulty)GameObject.Find("UI_Canvas_Difficulty").GetComponent(typeof(Menu_Game_Difficulty));

		ui_Button_Load = (Button)transform.FindChild("Button_Load_World").GetComponent(typeof(Button));
		ui_Button_Delete = (Button)transform.FindChild("Button_Delete_World").GetComponent(typeof(Button));

		ui_Save_1 = (Text)transform.FindChild("Button_1/Text").GetComponent(typeof(Text));
		ui_Save_2 = (Text)transform.FindChild("Button_2/Text").GetComponent(typeof(Text));
		ui_Save_3 = (Text)transform.FindChild("Button_3/Text").GetComponent(typeof(Text));
		ui_Save_4 = (Text)transform.FindChild("Button_4/Text").GetComponent(typeof(Text));
		ui_Save_5 = (Text)transform.FindChild("Button_5/Text").GetComponent(typeof(Text));

		WorldSeeds worldSeed = null;

		if(File.Exists(Application.persistentDataPath + "/worldFireSeeds.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder(typeof(WorldSeeds));
			using FileStream file = File.Open(Application.persistentDataPath + "/worldFireSeeds.dat", FileMode.Open);

			worldSeed = (WorldSeeds)bf.Deserialize(file);
			file.Close();

			loaded_World_Fire_Seeds_Array = worldSeed.world_Fire_Seeds_Array;
			
			print("Loaded world seed file...");
			
			// Starts one before the first entry because UpdateSaveSlots("Next") increments before
			// it reads.
			seeds_Index = -1;
		}
		
		else if(!File.Exists(Application.persistentDataPath + "/worldFireSeeds.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The new empty list stays in worldSeed, so the temp-data step below binds
			// world_Seed_Array to zero entries.
			FileStream file = File.Create(Application.persistentDataPath + "/worldFireSeeds.dat");

			worldSeed = new WorldSeeds();
			worldSeed.world_Fire_Seeds_Array = new string[0];

			bf.Serialize(file, worldSeed);
			file.Close();
			
			print("Created new world seed save file...");
		}

		if(File.Exists(Application.persistentDataPath + "/tempData.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder(typeof(TempData));
			using FileStream file = File.Open(Application.persistentDataPath + "/tempData.dat", FileMode.Open);

			TempData tempData = (TempData)bf.Deserialize(file);
			file.Close();

			// Only a world name containing "Scene_World_Fire" binds a list; that name is the
			// clicked object's name, written by Menu_World_Selection.
			if(tempData.world_Selected.Contains("Scene_World_Fire"))
			{
				world_Seed_Array = worldSeed.world_Fire_Seeds_Array;
				original_Array = "World_Fire";
			}
			
			print("Loaded temp data...");
			
			UpdateSaveSlots("Next");
		}
	}
	
	/// <summary>
	/// "Next" draws up to five entries after seeds_Index. "Prev" redraws the five entries before
	/// the current first slot. "Delete" redraws the current page from its first slot after the
	/// array has shrunk. Any other string does nothing.
	/// </summary>
	public virtual void UpdateSaveSlots(string direction)
	{
		string seed_1 = null;
		string seed_2 = null;
		string seed_3 = null;
		string seed_4 = null;
		string seed_5 = null;
		
		if(direction == "Next")
		{
			// Once seeds_Index reaches the list length, the last page stays as it is. With seven
			// entries, starting from -1, the first Next shows entries 0 to 4 and leaves
			// seeds_Index at 4. The second Next shows 5 and 6, then reaches 7 and returns with
			// slots 3 to 5 blank. A third Next fails this check and changes nothing.
			if(seeds_Index < world_Seed_Array.Length)
			{
				ui_Save_1.text = "Save Slot";
				ui_Save_2.text = "Save Slot";
				ui_Save_3.text = "Save Slot";
				ui_Save_4.text = "Save Slot";
				ui_Save_5.text = "Save Slot";
				save_1_Index = save_2_Index = save_3_Index = save_4_Index = save_5_Index = -1;
				ui_Button_Load.interactable = ui_Button_Delete.interactable = false;
	
				seeds_Index += 1;
				if(seeds_Index >= world_Seed_Array.Length){return;}
				// The slot text is the part between the first "<" and the next ">": an entry
				// a<Home>b shows Home.
				seed_1 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_1 = seed_1.Remove(seed_1.IndexOf(">"));
				ui_Save_1.text = seed_1;
				save_1_Index = seeds_Index;
	
				seeds_Index += 1;
				if(seeds_Index >= world_Seed_Array.Length){return;}
				seed_2 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_2 = seed_2.Remove(seed_2.IndexOf(">"));
				ui_Save_2.text = seed_2;
				save_2_Index = seeds_Index;
	
				seeds_Index += 1;
				if(seeds_Index >= world_Seed_Array.Length){return;}
				seed_3 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_3 = seed_3.Remove(seed_3.IndexOf(">"));
				ui_Save_3.text = seed_3;
				save_3_Index = seeds_Index;
	
				seeds_Index += 1;
				if(seeds_Index >= world_Seed_Array.Length){return;}
				seed_4 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_4 = seed_4.Remove(seed_4.IndexOf(">"));
				ui_Save_4.text = seed_4;
				save_4_Index = seeds_Index;
	
				seeds_Index += 1;
				if(seeds_Index >= world_Seed_Array.Length){return;}
				seed_5 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_5 = seed_5.Remove(seed_5.IndexOf(">"));
				ui_Save_5.text = seed_5;
				save_5_Index = seeds_Index;
			}
		}
		
		else if(direction == "Prev")
		{
			// Prev rebuilds from save_1_Index minus five, then reads five consecutive entries
			// without bounds checks.
			if(seeds_Index >= 5)
			{
				ui_Save_1.text = "Save Slot";
				ui_Save_2.text = "Save Slot";
				ui_Save_3.text = "Save Slot";
				ui_Save_4.text = "Save Slot";
				ui_Save_5.text = "Save Slot";
				ui_Button_Load.interactable = ui_Button_Delete.interactable = false;
	
				seeds_Index = save_1_Index;
				
				seeds_Index -= 5;
				// With five entries, a Next past the full first page leaves every slot empty,
				// save_1_Index at -1 and seeds_Index at 5. Prev then computes -6, and this clamp
				// redraws entries 0 to 4.
				if(seeds_Index < 0){seeds_Index = 0;}
				seed_1 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_1 = seed_1.Remove(seed_1.IndexOf(">"));
				ui_Save_1.text = seed_1;
				save_1_Index = seeds_Index;
	
				seeds_Index += 1;
				seed_2 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_2 = seed_2.Remove(seed_2.IndexOf(">"));
				ui_Save_2.text = seed_2;
				save_2_Index = seeds_Index;
	
				seeds_Index += 1;
				seed_3 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_3 = seed_3.Remove(seed_3.IndexOf(">"));
				ui_Save_3.text = seed_3;
				save_3_Index = seeds_Index;
	
				seeds_Index += 1;
				seed_4 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_4 = seed_4.Remove(seed_4.IndexOf(">"));
				ui_Save_4.text = seed_4;
				save_4_Index = seeds_Index;
	
				seeds_Index += 1;
				seed_5 = world_Seed_Array[seeds_Index].Remove(0, world_Seed_Array[seeds_Index].IndexOf("<") + 1);
				seed_5 = seed_5.Remove(seed_5.IndexOf(">"));
				ui_Save_5.text = seed_5;
				save_5_Index = seeds_Index;
			}
		}
		
		else if(direction == "Delete")
		{
			ui_Save_1.text = "Save Slot";
			ui_Save_2.text = "Save Slot";
			ui_Save_3.text = "Save Slot";
			ui_Save_4.text = "Save Slot";
			ui_Save_5.text = "Save Slot";
			
			// Backing up one before the page's first entry makes the Next pass redraw the same
			// page, now showing whatever shifted into the deleted position.
			seeds_Index = save_1_Index - 1;
			
			UpdateSaveSlots("Next");
		}
	}
	
	public virtual void SetLoadWorld(int save_Slot)
	{
		// save_Slot runs from 1 to 5. A slot holding -1 returns before the buttons are enabled or
		// the click sound plays.
		if(new int[] {save_1_Index, save_2_Index, save_3_Index, save_4_Index, save_5_Index}[save_Slot - 1] < 0){return;}
		ui_Button_Load.interactable = true;
		ui_Button_Delete.interactable = true;
		GetComponent<AudioSource>().Play();
		
		if(save_Slot == 1)
		{
			// The seed is everything after the first ">", so entry a<Home>b selects b.
			seed_Selected = world_Seed_Array[save_1_Index].Remove(0, world_Seed_Array[save_1_Index].IndexOf(">") + 1);
			save_Slot_Selected = 1;
		}
		
		else if(save_Slot == 2)
		{
			seed_Selected = world_Seed_Array[save_2_Index].Remove(0, world_Seed_Array[save_2_Index].IndexOf(">") + 1);
			save_Slot_Selected = 2;
		}
		
		else if(save_Slot == 3)
		{
			seed_Selected = world_Seed_Array[save_3_Index].Remove(0, world_Seed_Array[save_3_Index].IndexOf(">") + 1);
			save_Slot_Selected = 3;
		}
		
		else if(save_Slot == 4)
		{
			seed_Selected = world_Seed_Array[save_4_Index].Remove(0, world_Seed_Array[save_4_Index].IndexOf(">") + 1);
			save_Slot_Selected = 4;
		}
		
		else if(save_Slot == 5)
		{
			seed_Selected = world_Seed_Array[save_5_Index].Remove(0, world_Seed_Array[save_5_Index].IndexOf(">") + 1);
			save_Slot_Selected = 5;
		}
	}
	
	public virtual void LoadWorld()
	{
		GetComponent<AudioSource>().Play();
		
		// The same hand-off to the difficulty menu as for a new world, but with the stored seed
		// instead of a typed one.
		menu_Difficulty.seed_Player_Defined = seed_Selected;
		menu_Difficulty.gameObject.SendMessage("ActivateMenu", string.Empty, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void DeleteWorld()
	{
		// Relies on save_Slot_Selected from an earlier SetLoadWorld; the new array is one entry
		// shorter.
		temp_World_Seeds_Array = new string[world_Seed_Array.Length - 1];
		GetComponent<AudioSource>().Play();

		// The five branches differ only in which save_N_Index they delete. Deleting position 1 of
		// [A,B,C,D] blanks B, and the loop copies C into 1 and D into 2. It breaks when the read
		// cursor reaches 4, leaving [A,C,D,D], and the copy into the three-entry array drops the
		// trailing duplicate. Deleting the last entry is handled by that truncation alone.
		if(save_Slot_Selected == 1)
		{
			world_Seed_Array[save_1_Index] = string.Empty;
			
			index_1 = save_1_Index;
			index_2 = index_1 + 1;
			
			// The loop variable is unused; the break on index_2 is what ends the loop.
			for(int i = save_1_Index; i < world_Seed_Array.Length; ++i)
			{
				if(index_2 >= world_Seed_Array.Length)
				{
					break;
				}
				
				world_Seed_Array[index_1] = world_Seed_Array[index_2];
				index_1 += 1;
				index_2 = index_1 + 1;
			}

			for(int i = 0; i < temp_World_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = world_Seed_Array[i];}
		}
		
		else if(save_Slot_Selected == 2)
		{
			world_Seed_Array[save_2_Index] = string.Empty;
			
			index_1 = save_2_Index;
			index_2 = index_1 + 1;
			
			for(int i = save_2_Index; i < world_Seed_Array.Length; ++i)
			{
				if(index_2 >= world_Seed_Array.Length)
				{
					break;
				}
				
				world_Seed_Array[index_1] = world_Seed_Array[index_2];
				index_1 += 1;
				index_2 = index_1 + 1;
			}

			for(int i = 0; i < temp_World_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = world_Seed_Array[i];}
		}
		
		else if(save_Slot_Selected == 3)
		{
			world_Seed_Array[save_3_Index] = string.Empty;
			
			index_1 = save_3_Index;
			index_2 = index_1 + 1;
			
			for(int i = save_3_Index; i < world_Seed_Array.Length; ++i)
			{
				if(index_2 >= world_Seed_Array.Length)
				{
					break;
				}
				
				world_Seed_Array[index_1] = world_Seed_Array[index_2];
				index_1 += 1;
				index_2 = index_1 + 1;
			}

			for(int i = 0; i < temp_World_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = world_Seed_Array[i];}
		}
		
		else if(save_Slot_Selected == 4)
		{
			world_Seed_Array[save_4_Index] = string.Empty;
			
			index_1 = save_4_Index;
			index_2 = index_1 + 1;
			
			for(int i = save_4_Index; i < world_Seed_Array.Length; ++i)
			{
				if(index_2 >= world_Seed_Array.Length)
				{
					break;
				}
				
				world_Seed_Array[index_1] = world_Seed_Array[index_2];
				index_1 += 1;
				index_2 = index_1 + 1;
			}

			for(int i = 0; i < temp_World_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = world_Seed_Array[i];}
		}
		
		else if(save_Slot_Selected == 5)
		{
			world_Seed_Array[save_5_Index] = string.Empty;
			
			index_1 = save_5_Index;
			index_2 = index_1 + 1;
			
			for(int i = save_5_Index; i < world_Seed_Array.Length; ++i)
			{
				if(index_2 >= world_Seed_Array.Length)
				{
					break;
				}
				
				world_Seed_Array[index_1] = world_Seed_Array[index_2];
				index_1 += 1;
				index_2 = index_1 + 1;
			}

			for(int i = 0; i < temp_World_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = world_Seed_Array[i];}
		}
		
		world_Seed_Array = temp_World_Seeds_Array;

		BinaryFormatter bf = new BinaryFormatter();
		// File.Create rewrites the file from scratch with a new WorldSeeds object.
		FileStream file = File.Create(Application.persistentDataPath + "/worldFireSeeds.dat");

		WorldSeeds worldSeed = new WorldSeeds();

		if(original_Array == "World_Fire"){worldSeed.world_Fire_Seeds_Array = world_Seed_Array;}
		
		bf.Serialize(file, worldSeed);
		file.Close();
		
		print("Saved revised world seed...");
		
		UpdateSaveSlots("Delete");
	}
}
