/*
 * Turns this object toward the main camera every frame, and shows its child "Text" once the title
 * menu sets selecting_World; nothing here hides it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_Text_No_Rotation : MonoBehaviour
{
	Menu_Title_Play menu_Title_Play;
	public GameObject camera_Main;
	Transform world_Text;

	public virtual void Start()
	{
		menu_Title_Play = (Menu_Title_Play)GameObject.Find("UI_Canvas_Menu_Main").GetComponent(typeof(Menu_Title_Play));
		camera_Main = GameObject.Find("Camera_Main");
		
		world_Text = transform.FindChild("Text");
	}
	
	public virtual void Update()
	{
		transform.LookAt(camera_Main.transform);

		if(menu_Title_Play.selecting_World == true)
		{
			if(!world_Text.gameObject.activeSelf){world_Text.gameObject.SetActive(true);}
		}
	}
}
