/*
 * Runs a boss enemy whose health, damage and experience reward scale with game difficulty.
 * OnEnable turns off its trigger colliders and resets its flags, and BossIntroduction plays a
 * cinematic and then turns the triggers back on. While the player is inside a trigger, the boss
 * hops toward them, or, within one unit on x, starts a pound followed by a fire blast. Contact
 * with the player sends damage strings to DamageSolver on the shared scripts holder. Damage comes
 * in through TakeDamage and HazardDamage, and Update awards experience and destroys the parent
 * once health reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Enemy_Boss_Tiki : MonoBehaviour 
{
	//Gameobject for Game_Info.
	GameObject gameinfo_Scripts_Holder;
	GameInfo_Player_Stats player_Stats;
	
	//Gameobject for Damage Calc.
	GameInfo_Player_Dmg_Calc player_Dmg_Calc;
	
	//Gameobject for Perks.	
	GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	
	//Gameobject for Camera_Main
	GameObject camera_Main;
	Camera_Main camera_Main_Script;
	
	//Camera_Cinematic.
	Transform camera_Cinematic;
	
	//Transform for the Boss Attack Fire.
	Transform boss_Attack_Fire_Detector;
	Transform particle_System_Boss_Attack_Fire;
	Transform particle_System_Boss_Attack_Pound;

	//Transforms and Sliders for the Enemies.
	Transform ui_Canvas;
	Transform ui_Canvas_BossInfo;
	Slider ui_Health;
	Text ui_Text_Info;
	
	//Transforms for the Damage_Numbers.
	GameObject ui_Damage_Number;
	GameObject ui_Damage_Number_Spawned;
	Vector3 ui_Damage_Number_Position;
	Transform ui_Canvas_Boss_Name;
	
	//Stats.
	public int
		health;
	
	//Types.
	public string
		enemy_Type;
	
	//Combat Related Stats.
	public int
		enemy_Damage,
		exp_Value,
		speed;
	float
		speed_Original;
	
	//Combat Related Bools.
	public bool
		is_Attacking;
	/// <summary>
	/// True for the whole pound-and-fire sequence; it blocks hops and any further pound until
	/// BossAttack finishes.
	/// </summary>
	bool
		is_Attacking_Boss;
	/// <summary>
	/// Set true when damage starts in OnCollisionEnter and false in OnCollisionStay; only the first
	/// case may also send a status effect.
	/// </summary>
	bool
		using_Status_Attack;
	public bool
		is_Taking_Damage;
	/// <summary>
	/// immobile is set on death and then blocks hops, pounds and attacks, and stops the death block
	/// in Update from running twice.
	/// </summary>
	bool
		is_Affected,
		is_Moving,
		is_Jumping,
		cooldown_Jump,
		immobile;
	/// <summary>
	/// Holds "Player" while touching the player and is cleared by any collision exit; the
	/// "Continuous" attack loops while it is not null.
	/// </summary>
	string
		collision_Last_Touched;	
	bool
		boss_Intro_Running;
	
	//Effect Objects.
	GameObject
		effect_Destroyed;
	
	//The Sounds for the Taiki Boss.
	public AudioSource sound_Attack_Fire;
	
	//Animations for the Taiki Boss.
	Animator animator;
	
	public void Awake()
	{
		gameinfo_Scripts_Holder = GameObject.Find ("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		// Health is set here as well as in Start so it is valid before Start runs; at difficulty 2
		// it is 2000.
		health=1000 *player_Stats.game_Difficulty;
	}
		
	public void Start()
	{
		//Spawn Damage_Numbers.
		ui_Damage_Number = Resources.Load ("Prefabs/UI/Text_Damage_Number") as GameObject;
		
		//Get Damage Calc Script.
		player_Dmg_Calc = (GameInfo_Player_Dmg_Calc) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Dmg_Calc));
		
		//Get Perks Script.
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Lvls_Perks));
		
		//Find Camera Main.
		camera_Main = GameObject.FindGameObjectWithTag ("MainCamera");
		camera_Main_Script = camera_Main.GetComponent<Camera_Main>();
		
		//Find UI Canvas.
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Canvas_BossInfo = transform.FindChild("UI_Canvas_BossInfo");
		ui_Health = (Slider) transform.FindChild("UI_Canvas/Slider_Health_Bar").GetComponent (typeof(Slider));
		ui_Text_Info = (Text) transform.FindChild("UI_Canvas_BossInfo/Panel_Mouse_Over/Text_Enemy_Info").GetComponent (typeof(Text));
		ui_Canvas_Boss_Name = transform.FindChild("UI_Canvas_Boss_Name");
		
		//Get Boss Fire Attack.
		boss_Attack_Fire_Detector = transform.Find ("Enemy_Boss_Tiki_Fire");
		particle_System_Boss_Attack_Fire = transform.FindChild ("Particle_System_Boss_Tiki_Fire");
		particle_System_Boss_Attack_Pound = transform.FindChild ("Particle_System_Boss_Tiki_Pound");
	
		//Get Animator Component.
		animator = (Animator) transform.FindChild("enemy_Boss_Tiki_Head/enemy_Boss_Tiki_Teeth").GetComponent (typeof(Animator));
		
		//Stats.
		health=1000 *player_Stats.game_Difficulty;
		
		//Combat Stats.
		enemy_Type = "Normal";
		// At difficulty 3 this gives 90 damage per hit and 1500 experience.
		enemy_Damage = 30 * player_Stats.game_Difficulty;
		exp_Value = 500 * player_Stats.game_Difficulty;
		speed = 10;
		
		//Combat Bools.
		is_Attacking = false;
		is_Taking_Damage = false;
		
		//Set up the UI Slider.
		ui_Health.maxValue=health;
		
		//Set up the UI Info.
		ui_Text_Info.text = ui_Text_Info.text.Replace("DMG", enemy_Damage.ToString());
		ui_Text_Info.enabled = false;
	}

	/// <summary>
	/// Waits 3 s, stops the cinematic camera's animator, and shows the fire attack and boss name
	/// while shaking that camera. It then hides them, re-enables the triggers and destroys the
	/// cinematic camera.
	/// </summary>
	IEnumerator BossIntroduction()
	{
		//true
		boss_Intro_Running = true;
		
		//Boss Cinematic.
		camera_Cinematic = transform.FindChild("Camera_Cinematic_Boss");
		
		//Cinematic Sequence.
		yield return new WaitForSeconds (3);
		sound_Attack_Fire.Play ();
		camera_Cinematic.GetComponent<Animator> ().enabled=false;
		animator.SetBool("Fire Attack", true);
		particle_System_Boss_Attack_Fire.GetComponent<ParticleSystem>().Play();
		ui_Canvas_Boss_Name.gameObject.SetActive (true);
		
		int loop = 0;
		// 40 shakes at 0.1 s each last about 4 seconds.
		while (loop <40) {
			//Shake and then stop.
			camera_Cinematic.SendMessage("CameraShake", 0.2f);
			yield return new WaitForSeconds(0.1f);
			loop+=1;
		}
		
		animator.SetBool("Fire Attack", false);
		particle_System_Boss_Attack_Fire.GetComponent<ParticleSystem>().Stop();
		sound_Attack_Fire.Stop ();
		ui_Canvas_Boss_Name.gameObject.SetActive (false);
		
		// Only trigger colliders are touched, so the solid collider keeps working throughout.
		foreach (Collider boss_Attack_Trigger in gameObject.GetComponents(typeof(Collider)))
		{
			if (boss_Attack_Trigger.isTrigger == true)
			{
				boss_Attack_Trigger.enabled = true;
			}
		}
		
		//Set Camera for Fight.
		Destroy (camera_Cinematic.gameObject);

		//False
		boss_Intro_Running = false;
	}
	
	public void OnEnable()
	{
		//true.
		boss_Intro_Running = true;
		
		// Disabling the triggers stops OnTriggerStay, so the boss neither hops nor pounds until
		// the intro re-enables them.
		foreach (Collider boss_Attack_Trigger in gameObject.GetComponents(typeof(Collider)))
		{
			if (boss_Attack_Trigger.isTrigger == true)
			{
				boss_Attack_Trigger.enabled = false;
			}
		}
		
		//Reset status
		is_Attacking = false;
		is_Taking_Damage = false;
		is_Affected = false;
		is_Moving = false;
		is_Jumping = false;
		cooldown_Jump = false;
		immobile = false;
	}
		
	void Update()
	{
		//Rotate Health UI.
		ui_Canvas.localRotation = Quaternion.Inverse (transform.rotation);
		ui_Canvas_BossInfo.localRotation = Quaternion.Inverse (transform.rotation);	
		ui_Health.value = health;
		
		//If enemy is alive and killed.
		if (health <= 0 && !immobile)
		{
			//Prevent multiple deaths.
			immobile = true;
			
			//Spawn the Effect.
			effect_Destroyed = ((GameObject) Instantiate (Resources.Load("Prefabs/Effects/Effect_Boss_Destroyed"), transform.position, Quaternion.identity));
			
			//Change the Sound of the Boss Destroyed Effect.
			effect_Destroyed.SendMessage("PlaySound", "Sounds/Enemies/World_Fire/Enemies_Bosses/Boss_Defeated_1", SendMessageOptions.DontRequireReceiver);
			
			//Adjust Stats.
			player_Lvls_Perks.exp = player_Lvls_Perks.exp+ exp_Value;
			// The reward message reads like "+1000 EXP" when exp_Value is 1000.
			gameinfo_Scripts_Holder.SendMessage("SpawnExpLvlGain", "+"+exp_Value.ToString()+" EXP", SendMessageOptions.DontRequireReceiver);

			//Destory enemy.
			Destroy (transform.parent.gameObject);
		}
		
		//If not on main menu then spawn ui_Canvas.
		if (camera_Main_Script.camera_Control == "Game" && ui_Canvas.gameObject.activeSelf == false)
		{
			ui_Canvas.gameObject.SetActive (true);
		}
		
		//If on main menu then deactivate ui_Canvas.
		if (camera_Main_Script.camera_Control == "Perks" && ui_Canvas.gameObject.activeSelf == true)
		{
			ui_Canvas.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Blocks new hops for 0.5 s. A call made while the cooldown is running does nothing, so it
	/// never extends the wait.
	/// </summary>
	IEnumerator Cooldown()
	{
		if (cooldown_Jump == false)
		{
			cooldown_Jump = true;
			yield return new WaitForSeconds (0.5f);
			cooldown_Jump = false;
		}
	}
	
	public void OnTriggerStay(Collider other)
	{
		//Enemy moves towards the player position.
		if (other.tag == "Player" && is_Moving == false && is_Jumping == false && is_Attacking==false && immobile == false && cooldown_Jump == false && is_Attacking_Boss==false)
		{
			//Lerp Jumping.
			is_Moving = true;
			is_Jumping = true;
			
			//Player is to your left.
			if (player_Stats.gameObject_Player.transform.position.x<transform.position.x)
			{
				// speed is an int, so the integer Random.Range is used and its max is exclusive.
				// With speed 10, the upward force is 7, 8 or 9, and x falls between -0.5 and -5.
				GetComponent<Rigidbody>().AddForce(new Vector3 (Random.Range (-0.5f, - 5), Random.Range (speed-3, speed),0), ForceMode.Acceleration);
				transform.localRotation = new Quaternion (0,180,0,0);
				// is_Moving clears right away, but is_Jumping stays true until OnCollisionEnter
				// sees a landing.
				is_Moving = false;
			}
			
			//Player is to your right.
			else if (player_Stats.gameObject_Player.transform.position.x>=transform.position.x)
			{
				GetComponent<Rigidbody>().AddForce(new Vector3 (Random.Range (0.5f, 5), Random.Range (speed-3, speed),0), ForceMode.Acceleration);
				transform.localRotation = Quaternion.identity;
				is_Moving = false;
			}
			
			StartCoroutine (Cooldown());
		}
		
		
		//If player is on top of the enemey attack him.
		if (other.tag == "Player")
		{
			if (is_Attacking == false)
			{
				if (immobile == false)
				{
					if (player_Stats.gameObject_Player.transform.position.x <= transform.position.x + 1)
					{			
						if (player_Stats.gameObject_Player.transform.position.x >= transform.position.x - 1)
						{
						
							if (player_Stats.gameObject_Player.transform.position.x<transform.position.x)
							{
								transform.localRotation = new Quaternion (0,180,0,0);
							}
							
							else if (player_Stats.gameObject_Player.transform.position.x>=transform.position.x)
							{
								transform.localRotation = Quaternion.identity;
							}
							
							StartCoroutine(BossAttack("Pound"));
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The kinematic pause holds the boss in place for 0.6 s, then the downward force slams it
	/// before the fire blast. is_Attacking_Boss clears about 3.2 s after the start (0.6 + 0.58 +
	/// 2.0).
	/// </summary>
	IEnumerator BossAttack(string attack_Type)
	{
		//Pound.
		if (attack_Type == "Pound" && is_Attacking_Boss == false)
		{
			is_Attacking_Boss = true;
			
			GetComponent<Rigidbody>().isKinematic = true;
			yield return new WaitForSeconds(0.6f);
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().AddForce (new Vector3 (0,-25,0), ForceMode.Acceleration);
			
			yield return StartCoroutine (BossAttackFire());
			
			is_Attacking_Boss = false;
		}
	}
	
	/// <summary>
	/// Waits 0.58 s, then grows the fire detector to 4x2 and offsets it (4, -2) in local space, so
	/// it follows the boss's facing. After 20 shakes of 0.1 s (about 2 s), it restores the detector
	/// and stops the effects.
	/// </summary>
	IEnumerator BossAttackFire()
	{
		yield return new WaitForSeconds(0.58f);
		animator.SetBool("Fire Attack", true);
		
		particle_System_Boss_Attack_Fire.GetComponent<ParticleSystem>().Play();
		sound_Attack_Fire.Play();
		
		boss_Attack_Fire_Detector.localScale = new Vector3 (4,2,1);
		boss_Attack_Fire_Detector.localPosition = new Vector3 (4,-2,0);
		
		
		int loop = 0;
		while (loop <20) {
			//Shake and then stop.
			camera_Main.SendMessage("CameraShake", 0.2f);
			yield return new WaitForSeconds(0.1f);
			loop+=1;
		}
		
		animator.SetBool("Fire Attack", false);
		boss_Attack_Fire_Detector.localScale = new Vector3 (1,1,1);
		boss_Attack_Fire_Detector.localPosition = new Vector3 (0,0,0);
		particle_System_Boss_Attack_Fire.GetComponent<ParticleSystem>().Stop();
		sound_Attack_Fire.Stop();
	}
	
	/// <summary>
	/// A player hit stores the contact point, which TakeDamage later uses to place the damage
	/// number. Any other non-projectile hit stops the boss, and if it was mid-hop it plays the
	/// landing pound with a 0.7 to 1.0 pitch.
	/// </summary>
	public void OnCollisionEnter(Collision other) 
	{
		//If collider is attacking player.
		if (other.gameObject.tag == "Player")
		{
			//Get Position of Damage
			ui_Damage_Number_Position = other.contacts[0].point;	
			
			if (player_Stats.is_Attacking==false)
			{
				using_Status_Attack=true;		
				StartCoroutine(Attack("Single"));
			}
		}
		else if (other.gameObject.tag != "Projectile_Player")
		{
			GetComponent<Rigidbody>().velocity = new Vector3 (0f, 0f, 0f);
			if (is_Jumping == true)
			{
				//Set Pound Particles True.
				particle_System_Boss_Attack_Pound.gameObject.SetActive (false);
				particle_System_Boss_Attack_Pound.gameObject.SetActive (true);
				particle_System_Boss_Attack_Pound.GetComponent<ParticleSystem>().Play();
				particle_System_Boss_Attack_Pound.GetComponent<AudioSource>().pitch = Random.Range (0.7f,1.0f);
				particle_System_Boss_Attack_Pound.GetComponent<AudioSource>().Play();
				
				//Camera Shake.
				camera_Main.SendMessage("CameraShake", 0.5f);
			}
			
			// Clearing is_Jumping here lets the next hop start once the cooldown has passed.
			is_Jumping = false;
		}
	}
	
	public void OnCollisionStay(Collision other)
	{
		//If collider is attacking player.
		if (other.gameObject.tag == "Player")
		{
			collision_Last_Touched = other.gameObject.tag;
			
			// Called on every contact step, but is_Attacking in Attack limits this to one hit per
			// 0.5 s.
			if (player_Stats.is_Attacking == false)
			{
				using_Status_Attack=false;
				StartCoroutine (Attack("Single"));
			}
		}
	}
	
	public void OnCollisionExit(Collision other)
	{
		// Any collision exit clears this, not only the player's.
		collision_Last_Touched = null;
	}
		
	/// <summary>
	/// "Single" sends one hit and holds is_Attacking for 0.5 s. "Continuous" repeats every 0.5 s
	/// while collision_Last_Touched is set. With type "Normal" and damage 30, the messages are
	/// "Normal | 30" and "Status Normal 30 Time 3".
	/// </summary>
	IEnumerator Attack(string attack_Type)
	{
		//Attack Types.
		if (is_Attacking == false && immobile == false) 
		{
			//If is already attacking or is dead you cannot attack.
			if (attack_Type == "Single") 
			{
				is_Attacking = true;
				
				if (player_Dmg_Calc.is_Affected==false && using_Status_Attack == true)
					gameinfo_Scripts_Holder.SendMessage ("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3", SendMessageOptions.DontRequireReceiver);
				gameinfo_Scripts_Holder.SendMessage ("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);

				yield return new WaitForSeconds (0.5f);		
			} else if (attack_Type == "Continuous") 
			{
				is_Attacking = true;

				while (collision_Last_Touched != null) 
				{
					if (player_Dmg_Calc.is_Affected==false && using_Status_Attack == true)
						gameinfo_Scripts_Holder.SendMessage ("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3", SendMessageOptions.DontRequireReceiver);
					gameinfo_Scripts_Holder.SendMessage ("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);

					yield return new WaitForSeconds (0.5f);
				}
			}
			
			is_Attacking = false;
		}
	}
	
	/// <summary>
	/// Health may go below zero here; the death handling happens in the next Update.
	/// </summary>
	public void TakeDamage(int damage_Amount, string damage_Type)
	{
		//Spawn Damage_Number.
		ui_Damage_Number_Spawned = ((GameObject) Instantiate(ui_Damage_Number, transform.position, Quaternion.identity));
		// Parenting to ui_Canvas makes the number inherit that canvas's counter-rotation.
		ui_Damage_Number_Spawned.transform.SetParent (ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = ui_Damage_Number_Position;
		ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount, SendMessageOptions.DontRequireReceiver);
		
		health -= damage_Amount;
	}
	
	/// <summary>
	/// Uses the boss's own position for the damage number. A string containing "Status" deals no
	/// damage in either branch.
	/// </summary>
	public void HazardDamage(string damage_Info)
	{
		ui_Damage_Number_Position = transform.position;
		
		if (damage_Info.Contains("Status") && is_Affected == false)
			return;
		else if (!damage_Info.Contains("Status"))
			TakeDamage(int.Parse(damage_Info.Remove(0,damage_Info.IndexOf("|")+1)), damage_Info.Remove(damage_Info.IndexOf("|")));
	}
}
