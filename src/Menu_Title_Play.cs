/*
 * Drives the title screen. Start asks the "Music" object to play the main theme, caches the UI
 * parts and sets the cursor. SelectWorld swaps the title UI for "Select a world", sets the camera
 * Animator's "worlds_Overview" bool and enables each world's collider so that the world can
 * receive clicks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_Title_Play : MonoBehaviour
{
	GameObject camera_Main;
	Text UI_Text_Title;
	Transform UI_Button_Play;
	Transform UI_RawImage_Logo;

	public GameObject[] worlds_Array;
	public Texture2D cursor_Texture;

	public bool selecting_World;

	public virtual void Start()
	{
		GameObject.Find("Music").SendMessage("ChangeMusic", "Sounds/Music/General/Music_General_MainTheme", SendMessageOptions.DontRequireReceiver);

		camera_Main = GameObject.Find("Camera_Main");
		UI_Text_Title = (Text)transform.FindChild("Text_Title").GetComponent(typeof(Text));
		UI_Button_Play = transform.FindChild("Button_Play");
		UI_RawImage_Logo = transform.FindChild("RawImage_Title");
		
		// Vector2.zero puts the cursor hotspot at the top-left corner of the texture.
		Cursor.SetCursor(cursor_Texture, Vector2.zero, CursorMode.Auto);
	}
	
	public virtual void SelectWorld()
	{
		GetComponent<AudioSource>().Play();
		
		UI_Text_Title.text = "Select a world";
		UI_Button_Play.gameObject.SetActive(false);
		UI_RawImage_Logo.gameObject.SetActive(false);

		((Animator)camera_Main.GetComponent(typeof(Animator))).SetBool("worlds_Overview", true);
		
		// Null entries are skipped, so selecting_World, which Menu_Text_No_Rotation polls, becomes
		// true only if at least one world exists.
		for(int world = 0; world < worlds_Array.Length; ++world)
		{
			if(worlds_Array[world] != null)
			{
				((Collider)worlds_Array[world].GetComponent(typeof(Collider))).enabled = true;
				selecting_World = true;
			}
		}
	}

	public virtual void QuitGame()
	{
		GetComponent<AudioSource>().Play();

		Application.Quit();
	}
}
