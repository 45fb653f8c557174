/*
 * Holds an optional seed typed by the player for a new world, and enables the generate button only
 * when the input is empty or a six-character integer with no spaces. GenerateNewWorld copies the
 * seed into the difficulty menu, using an empty string when none was typed, then messages that
 * menu to activate, so the difficulty menu owns the next step. Update stops the parent Animator
 * once it reaches "End State". World_Select returns to the title scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Menu_Seed_New_World : MonoBehaviour
{
	Menu_Game_Difficulty menu_Difficulty;
	Button ui_Button_Generate;
	
	Animator animator;
	
	public string seed_Player_Defined;

	public virtual void Start()
	{
		menu_Difficulty = (Menu_Game_Difficulty)GameObject.Find("UI_Canvas_Difficulty").GetComponent(typeof(Menu_Game_Difficulty));
		ui_Button_Generate = (Button)transform.FindChild("Button_Generate_World").GetComponent(typeof(Button));
		
		animator = (Animator)transform.GetComponentInParent(typeof(Animator));
	}
	
	public virtual void Update()
	{
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("End State")){animator.enabled = false;}
	}

	public virtual void World_Select()
	{
		Application.LoadLevel("Scene_Title_Screen");
	}
	
	public virtual void GenerateNewWorld()
	{
		GetComponent<AudioSource>().Play();
		
		if(seed_Player_Defined == null || seed_Player_Defined == string.Empty){menu_Difficulty.seed_Player_Defined = string.Empty;}
		else{menu_Difficulty.seed_Player_Defined = seed_Player_Defined;}
		
		menu_Difficulty.gameObject.SendMessage("ActivateMenu", string.Empty, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void InputSeed(string text)
	{
		int number;
		
		seed_Player_Defined = text;
		
		// A six-character input must parse as an int: "123456" and "-12345" enable the button,
		// while "12a456" or "12 456" disable it. A nonempty input of any other length also
		// disables it.
		if(seed_Player_Defined.Length == 6)
		{
			if(seed_Player_Defined.Contains(" ")){ui_Button_Generate.interactable = false;}
			else if(int.TryParse(text, out number) == true){ui_Button_Generate.interactable = true;}
			else{ui_Button_Generate.interactable = false;}
		}
		
		else if(seed_Player_Defined == null || seed_Player_Defined == string.Empty){ui_Button_Generate.interactable = true;}
		else{ui_Button_Generate.interactable = false;}
	}
}
