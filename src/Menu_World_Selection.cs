/*
 * Makes a world object in the title scene clickable. Hovering widens its Light range from 8 to 10.
 * A click shows the loading screen, writes the object's name into a fresh tempData.dat and loads
 * the seed-load scene. The mouse events need the collider that Menu_Title_Play enables in
 * SelectWorld.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

[Serializable]
public class Menu_World_Selection : MonoBehaviour
{
	string world_Selected;
	
	public GameObject screen_Loading;

	public virtual void OnMouseEnter() => GetComponent<Light>().range = 10;

	public virtual void OnMouseExit() => GetComponent<Light>().range = 8;

	public virtual void OnMouseDown() => SelectedWorld(gameObject.name);

	public virtual void SelectedWorld(string world)
	{
		screen_Loading.SetActive(true);
		world_Selected = world;

		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/tempData.dat");

		TempData tempData = new TempData();
		tempData.world_Selected = world_Selected;

		bf.Serialize(file, tempData);
		file.Close();
		
		print("Saved temp data...");

		Application.LoadLevel("Scene_Seed_Load");
	}
}
