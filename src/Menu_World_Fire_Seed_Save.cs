/*
 * Names the seed of the last played world and appends it to the saved fire-world list. Start reads
 * save_World_Seed_Temp from tempData.dat, then loads worldFireSeeds.dat, creating it with an empty
 * list if it is absent. EnableSaveButton gates the save button on the typed name. SaveSeed writes
 * the name into the seed entry, rewrites the file with the entry appended and returns to the title
 * scene.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_World_Fire_Seed_Save : MonoBehaviour
{
	Button ui_Button_Save;
	Text ui_Error_Text;

	public string seed_Last_Used;
	public string world_Last_Used;
	
	string save_Name;

	public string[] loaded_World_Fire_Seeds_Array;
	public string[] temp_World_Seeds_Array;

	public virtual void Start()
	{
		ui_Button_Save = (Button)transform.FindChild("Button_Save").GetComponent(typeof(Button));
		ui_Error_Text = (Text)transform.FindChild("Text_Error_Text").GetComponent(typeof(Text));

		if(File.Exists(Application.persistentDataPath + "/tempData.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder(typeof(TempData));
			using FileStream file = File.Open(Application.persistentDataPath + "/tempData.dat", FileMode.Open);

			TempData tempData = (TempData)bf.Deserialize(file);
			file.Close();

			seed_Last_Used = tempData.save_World_Seed_Temp;
			
			print("Loaded temp data...");
		}
		
		if(File.Exists(Application.persistentDataPath + "/worldFireSeeds.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder(typeof(WorldSeeds));
			using FileStream file = File.Open(Application.persistentDataPath + "/worldFireSeeds.dat", FileMode.Open);

			WorldSeeds worldSeed = (WorldSeeds)bf.Deserialize(file);
			file.Close();
			
			loaded_World_Fire_Seeds_Array = worldSeed.world_Fire_Seeds_Array;
			
			print("Loaded world seed file...");
		}
		
		else if(!File.Exists(Application.persistentDataPath + "/worldFireSeeds.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(Application.persistentDataPath + "/worldFireSeeds.dat");

			WorldSeeds worldSeed = new WorldSeeds();
			worldSeed.world_Fire_Seeds_Array = new string[0];

			bf.Serialize(file, worldSeed);
			file.Close();
			
			print("Created new world seed save file...");
		}
	}
	
	public virtual void EnableSaveButton(string text)
	{
		// A name may not contain <, >, [ or ], the marks that delimit the name and the "[Fire]"
		// tag inside stored entries. Such a name shows the error text, while an empty name only
		// disables the button.
		if(text != string.Empty && !text.Contains("<") && !text.Contains(">") && !text.Contains("[") && !text.Contains("]"))
		{
			ui_Button_Save.interactable = true;
			ui_Error_Text.enabled = false;
			
			save_Name = text;
		}
		
		else if(text.Contains("<") == true || text.Contains(">") == true || text.Contains("[") == true || text.Contains("]") == true)
		{
			ui_Button_Save.interactable = false;
			ui_Error_Text.enabled = true;
		}
		
		else
		{
			ui_Button_Save.interactable = false;
			ui_Error_Text.enabled = false;
		}
	}
	
	public virtual void Quit()
	{
		GetComponent<AudioSource>().Play();
		
		Application.LoadLevel("Scene_Title_Screen");
	}
	
	public virtual void SaveSeed()
	{
		GetComponent<AudioSource>().Play();
		
		// The entry carries an empty "<>" that receives the name: a save_Name of Home turns it
		// into <Home>, which the load menu later shows as the slot text. Replace changes every
		// "<>" occurrence.
		seed_Last_Used = seed_Last_Used.Replace("<>", "<" + save_Name + ">");
		
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/worldFireSeeds.dat");

		WorldSeeds worldSeed = new WorldSeeds();

		// Only entries tagged "[Fire]" are appended to the fire list.
		if(seed_Last_Used.Contains("[Fire]"))
		{
			// Copies into an array one entry longer: two loaded entries become a three-entry array
			// with the new entry at index 2.
			temp_World_Seeds_Array = new string[loaded_World_Fire_Seeds_Array.Length + 1];

			for(int i = 0; i < loaded_World_Fire_Seeds_Array.Length; ++i){temp_World_Seeds_Array[i] = loaded_World_Fire_Seeds_Array[i];}

			temp_World_Seeds_Array[temp_World_Seeds_Array.Length - 1] = seed_Last_Used;

			worldSeed.world_Fire_Seeds_Array = temp_World_Seeds_Array;
		}
		
		bf.Serialize(file, worldSeed);
		file.Close();
		
		print("Saved world seed...");
		
		Application.LoadLevel("Scene_Title_Screen");
	}
}
