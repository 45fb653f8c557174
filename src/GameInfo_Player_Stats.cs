using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class GameInfo_Player_Stats : MonoBehaviour {

	// Scripts.
	GameInfo_Elements_Combos player_Elements_Combos;
	// GameObjects.
	public GameObject gameObject_Player; // The player object.
	public Vector3 player_Position_Last; // Last Position of the player.
	GameObject effect_Destroyed;
	
	// # Player Options.
	public Texture2D cursor_Texture;

	// # GameObjects.
	GameObject camera_Main; // The Main Camera.
	GameObject player_UI;
	Slider ui_Slider_Health;
	Slider ui_Slider_Mana;
	Text ui_Text_Form_Info; // Current Form Info Text.
	
	// # World Seed.
	public string save_World_Seed_Temp;

	// # Stat variables.
	// World Height.
	public int world_Height_Max;
	public int world_Height_Min;
	// Difficulty.
	public int game_Difficulty;
	// Health.
	public int health_Current;
	public int health_Max;
	public int heal_Rate;
	public bool is_Healing;
	// Mana.
	public int mana_Current;
	public int mana_Max;
	public int regen_Rate;
	public bool is_Regen;
	public bool disable_Regen;
	// Attacking and Damaged.
	public bool is_Attacking;
	public bool receiving_Damage;
	public int damage_Amount;
	public string damage_Type;
	public int damage_Status_Amount;
	public int damage_Status_Time;
	// Movement.
	public int speed;
	public bool immobile;
	public bool jump_Toggle;
	public bool using_UI;
	public bool ui_Button_Movement_Right;
	public bool ui_Button_Movement_Left;
	public bool ui_Button_Movement_Jump;

	/// <summary>
	/// Spawns the player inactive and wires up the UI. It then fills health and mana and enables
	/// the player after about two seconds.
	/// </summary>
	public IEnumerator Start(){

		player_Elements_Combos = (GameInfo_Elements_Combos)transform.GetComponent(typeof(GameInfo_Elements_Combos));
		
		// Instantiate Player.
		gameObject_Player = (GameObject)Instantiate(Resources.Load("Prefabs/Forms/Normal/Form_Normal"), new Vector3(0, 8, 0), Quaternion.identity);
		gameObject_Player.SetActive (false);
		
		// Instantiate World Portal.
		Instantiate(Resources.Load("Prefabs/Worlds/Portal_World_Entrance"), new Vector3(0, 8, 0), Quaternion.identity);


		// # GameObjects.
		// Main Camera.
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
		// Player UI.
		player_UI = GameObject.Find("UI_Canvas_Player");
		ui_Slider_Health = (Slider)player_UI.transform.FindChild("Slider_Health_Bar").GetComponent(typeof (Slider));
		ui_Slider_Mana = (Slider)player_UI.transform.FindChild("Slider_Mana_Bar").GetComponent(typeof (Slider));
		// Form Text.
		ui_Text_Form_Info = (Text)player_UI.transform.FindChild("Panel_Form_Info/Text_Form_Info").GetComponent(typeof (Text));

		// Cursor.
		Cursor.SetCursor(cursor_Texture, new Vector2(16, 16), CursorMode.Auto);


		// # Stat Variables.
		health_Current = 1;
		health_Max = 100;
		heal_Rate = 5;
		is_Healing = false;

		mana_Current = 1;
		mana_Max = 100;
		regen_Rate = 10;
		is_Regen = false;

		is_Attacking = false;
		receiving_Damage = false;

		// Disable Effects.
		camera_Main.SendMessage ("CameraEffect", "None", SendMessageOptions.DontRequireReceiver);

		// Wait briefly.
		yield return new WaitForSeconds(0.05f);

		health_Current = health_Max;
		mana_Current = mana_Max;
		
		// Wait for two seconds, then enable player.
		yield return new WaitForSeconds(2);
		gameObject_Player.SetActive(true);

		// Reset health and mana, then wait another frame.
		health_Current = health_Max;
		mana_Current = mana_Max;
		yield return null;

		// Update UI info.
		UpdateUIInfo();

	}

	public void Update () {

		// Only if the player is alive.
		if (gameObject_Player != null){

			// Sliders.
			ui_Slider_Health.value = health_Current;
			ui_Slider_Health.maxValue = health_Max;
			ui_Slider_Mana.value = mana_Current;
			ui_Slider_Mana.maxValue = mana_Max;


			// # Player death state.
			if (health_Current <= 0 && gameObject_Player.activeSelf == true){
				StartCoroutine(PlayerDefeated());
			}

			// # Automatic Heal and Regen.
			// If receiving damage.
			if (receiving_Damage == true){
				// Cancel Heal.
				CancelInvoke("Heal");
			}
			// If attacking.
			if (is_Attacking == true){
				// Cancel regen.
				CancelInvoke("Regen");
			}
			if (health_Current < health_Max && !IsInvoking("Heal")){
				// Heal.
				InvokeRepeating("Heal", 3.0f, 1.0f);
			} if (mana_Current < mana_Max && !IsInvoking("Regen") && disable_Regen == false){
				// Regen.
				InvokeRepeating("Regen", 3.0f, 1.0f);
			} if (disable_Regen == true){
				// Disable regen.
				CancelInvoke("Regen");
			}


			// Attacks while using UI abilities.
			if (using_UI == true && is_Attacking == true){
				is_Attacking = false;
			}


			// Health and Mana.
			if (health_Current > health_Max){
				health_Current = health_Max;
			} if (mana_Current > mana_Max){
				mana_Current = mana_Max;
			}

		}

	}


	/// <summary>
	/// Passes damage_Type to the destroyed effect, deletes the saved elements file and reloads the
	/// scene after 3 seconds.
	/// </summary>
	public IEnumerator PlayerDefeated(){

		// Particle and sound effect.
		effect_Destroyed = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), gameObject_Player.transform.position, Quaternion.identity);
		effect_Destroyed.SendMessage("ParticleSystemLoop", damage_Type, SendMessageOptions.DontRequireReceiver);
		
		// Destroy player, reset elements and perks.
		Destroy(gameObject_Player);
		player_Elements_Combos.PlayerDefeated();

		// Delete Elements if they exist.
		if (File.Exists(Application.persistentDataPath + "/elements.dat")){
			File.Delete (Application.persistentDataPath + "/elements.dat");
		}


		// Reload level.
		save_World_Seed_Temp = save_World_Seed_Temp.Remove(0, (save_World_Seed_Temp.IndexOf(">") + 1));

		yield return new WaitForSeconds(3); // Wait.

		Application.LoadLevel(Application.loadedLevel);
	}


	/// <summary>
	/// Replaces placeholder tokens in place, so once a token is gone, later calls cannot update
	/// that number.
	/// </summary>
	public void UpdateUIInfo(){

		ui_Text_Form_Info.text = ui_Text_Form_Info.text.Replace("DMG", damage_Amount.ToString());
		ui_Text_Form_Info.text = ui_Text_Form_Info.text.Replace("SPD", speed.ToString());
		ui_Text_Form_Info.text = ui_Text_Form_Info.text.Replace("STAT_AMT", damage_Status_Amount.ToString());
		ui_Text_Form_Info.text = ui_Text_Form_Info.text.Replace("STAT_TIME", damage_Status_Time.ToString());

	}

	/// <summary>
	/// The value is the integer after the last "|", e.g. "Max Health|10" adds 10. A null argument
	/// is ignored.
	/// </summary>
	public void AddElementPerks(string element_Perk){

		if (element_Perk == null){
			return;
		}

		// Max Health Increase.
		if (element_Perk.Contains("Max Health")){
			health_Max += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Heal Rate Increase.
		else if (element_Perk.Contains("Heal Rate")){
			heal_Rate += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Max Mana Increase.
		else if (element_Perk.Contains("Max Mana")){
			mana_Max += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Mana Regen Rate Increase.
		else if (element_Perk.Contains("Mana Regen Rate")){
			regen_Rate += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Status Damage Increase.
		else if (element_Perk.Contains("Status Effect Damage")){
			damage_Status_Amount += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Status Damage Time Increase.
		else if (element_Perk.Contains("Status Effect Length")){
			damage_Status_Time += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Damage Increase.
		else if (element_Perk.Contains("Damage")){
			damage_Amount += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
		// Speed Increase.
		else if (element_Perk.Contains("Speed")){
			speed += int.Parse(element_Perk.Remove(0, (element_Perk.LastIndexOf("|") + 1)));
		}
	}
	
	public void Heal(){

		health_Current += heal_Rate;

		// Reset effects.
		if (health_Current > health_Max / 4){
			camera_Main.SendMessage ("CameraEffect", "None", SendMessageOptions.DontRequireReceiver);
		}

		// Overshoot is clamped, e.g. 98 + 5 becomes 100, and healing stops.
		if (health_Current == health_Max){
			CancelInvoke("Heal");
		} else if (health_Current > health_Max){
			health_Current = health_Max;
			CancelInvoke("Heal");
		}
	}
	
	public void Regen(){

		mana_Current += regen_Rate;
		
		if (mana_Current == mana_Max){
			CancelInvoke("Regen");
		} else if (mana_Current > mana_Max){
			mana_Current = mana_Max;
			CancelInvoke("Regen");
		}
	}
}
