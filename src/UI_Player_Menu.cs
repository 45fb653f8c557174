using UnityEngine;


/// <summary>
/// Handles the in-game menu and switching to and from the perks and options menus.
/// </summary>
public class UI_Player_Menu : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;
	private GameObject camera_Main;

	private Canvas UI_Canvas_Player;
	private Canvas UI_Canvas_Perks;

	private UI_Player_Element_Slots UI_PlayerElementSlots;

	private Transform UI_Game_Menu;

	public GameObject UI_Options_Menu;

	public bool other_Menu_Open;

	/*Start function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/start-function
		
		Called before the first frame update only if the script instance is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			When placed on asset(s), make sure the asset(s) are either an active or in an active GameObject! If it
			is not, start will not be run until it is active. Good way to think of it is that the asset is asleep
			and start is the "morning routine", so it won't perform its start function until it is "awake"
	*/
	public virtual void Start() {
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");

		UI_Canvas_Player = (Canvas)GameObject.Find ("UI_Canvas_Player").GetComponent (typeof(Canvas));
		UI_Canvas_Perks = (Canvas)GameObject.Find ("UI_Canvas_Perks").GetComponent (typeof(Canvas));

		UI_PlayerElementSlots = GetComponent<UI_Player_Element_Slots> ();

		UI_Game_Menu = this.transform.FindChild ("Panel_Game_Menu");
	}// END of Start function

	/*ShowHideMenu function:
		
		Parameters:
			toggle: bool

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ShowHideMenu(bool toggle) {
		// True on an open menu closes it, so true acts as a toggle. Closing restores timeScale 1,
		// and opening sets 0 to pause.
		if (toggle == true && UI_Game_Menu.gameObject.activeSelf == true) {
			UI_Game_Menu.gameObject.SetActive (false);
			Time.timeScale = 1.0f;
		} else if (toggle == false) {
			UI_Game_Menu.gameObject.SetActive (false);
			Time.timeScale = 1.0f;
		} else if(toggle == true) {
			UI_Game_Menu.gameObject.SetActive (true);
			Time.timeScale = 0f;
		}
	}// END of ShowHideMenu function

	/*ReturnToGame function:
		
		Parameters:
			from_Other_Menu: bool

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void ReturnToGame(bool from_Other_Menu) {
		// Both paths close the menu and release using_UI. Coming back from another menu also
		// restores the player canvas, the player and the camera target.
		if (from_Other_Menu == false) {
			ShowHideMenu (false);
			player_Stats.using_UI = false;
		} else if (from_Other_Menu == true) {
			ShowHideMenu (false);
			player_Stats.using_UI = false;
			UI_Canvas_Player.enabled = true;
			UI_Canvas_Perks.enabled = false;
			player_Stats.gameObject_Player.SetActive (true);
			// DontRequireReceiver avoids an error if nothing on the camera handles
			// ChangeTrackingTarget.
			camera_Main.SendMessage ("ChangeTrackingTarget", "Player", SendMessageOptions.DontRequireReceiver);
		}
	}// END of ReturnToGame function

	/*MainMenu function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void MainMenu() {
		print ("Loading main menu...");
		// timeScale persists across scene loads, so it is reset before leaving a paused game.
		Time.timeScale = 1.0f;
		Application.LoadLevel ("Scene_Title_Screen");
	}// END of MainMenu function

	/*PerksMenu function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void PerksMenu() {
		// The position is saved before the player is deactivated, and ReturnToGame reactivates
		// that same object.
		player_Stats.player_Position_Last = player_Stats.gameObject_Player.transform.position;
		player_Stats.gameObject_Player.SetActive (false);
		UI_Canvas_Player.enabled = false;
		UI_Canvas_Perks.enabled = true;
		UI_Canvas_Perks.SendMessage ("UpdateSceneInfo", "", SendMessageOptions.DontRequireReceiver);
		UI_PlayerElementSlots.RemoveUIElementModels ();
		// Closing the menu here also sets timeScale back to 1.
		ShowHideMenu(false);
		camera_Main.SendMessage ("ChangeTrackingTarget", "Perks Menu", SendMessageOptions.DontRequireReceiver);
		print ("Loading perks menu...");
	}// END of PerksMenu function

	/*OptionsMenu function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void OptionsMenu() {
		other_Menu_Open = true;
		UI_Game_Menu.gameObject.SetActive (false);
		UI_Options_Menu.SendMessage ("UpdateOptions", "", SendMessageOptions.DontRequireReceiver);
		UI_Options_Menu.SetActive (true);
	}// END of OptionsMenu function

	/*QuitGame function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void QuitGame() {
		print ("Closing game...");
		Application.Quit ();
	}// END of QuitGame function
}// END of UI_Player_Menu class
