/*
 * A Unity component for one player form that moves and jumps a rigidbody, fires a touch-aimed
 * steam jet that damages and pushes rigidbodies, plays ambient steam bursts and shows status
 * visuals. Start caches scene and child objects and writes this form's values into the shared
 * GameInfo_Player_Stats, which Update, FixedUpdate and the coroutines then read and change. Update
 * reads touches, aims the jet, handles jumps and starts the Attack coroutine, which in turn starts
 * ApplyForce. Both loops run while their touch lasts and mana stays at 20 or more, while UseMana
 * drains mana on a repeating invoke. FixedUpdate moves the body and, on a latched Action press,
 * spawns the combo object and destroys this form.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using EventSystem = UnityEngine.EventSystems.EventSystem;

[Serializable]
public class Form_FireWater_SteamJet:MonoBehaviour
{
	private GameInfo_Elements_Combos player_Elements_Combos;
	
	private GameInfo_Player_Stats player_Stats;
	
	private Animator animator;
	
	/// <summary>
	/// The status particle child most recently found by StatusParticles; OnEnable stops it so a
	/// status effect does not carry over into a re-enable.
	/// </summary>
	private Transform particle_System_Current;
	/// <summary>
	/// Grows from a scale of 0.1 toward 2 during an Ice status, and is reset to 0.1 and hidden when
	/// the status ends or the form is re-enabled.
	/// </summary>
	private Transform effect_Ice_Block;
	
	private GameObject player_UI;
	
	/// <summary>
	/// Child canvas that is counter-rotated every frame so its text stays readable when the form
	/// turns; spawned damage text is parented here.
	/// </summary>
	private Transform ui_Canvas;
	private Text ui_Text_Info;
	private GameObject ui_Damage_Number;
	private GameObject ui_Damage_Number_Spawned;
	private Vector3 ui_Damage_Number_Position;
	private GameObject ui_Damage_Status;
	private GameObject ui_Damage_Status_Spawned;
	private String ui_Damage_Info;
	private String ui_Status_Info;
	
	/// <summary>
	/// 0 means facing +x and 1 means turned 180 degrees to face -x; FixedUpdate rotates only when
	/// this disagrees with the pressed direction, so holding a button never spins the form.
	/// </summary>
	public Int32 direction_Toggle;
	
	/// <summary>
	/// Screen position of the aiming touch, with z set to the negated camera z so
	/// ScreenToWorldPoint gives a point that far in front of the camera, e.g. camera z of -10 gives
	/// depth 10.
	/// </summary>
	private Vector3 mouse_Position;
	
	private ParticleSystem particle_System_Steam;
	private ParticleSystem particle_System_SteamJet_1;
	
	private RaycastHit[] hit_Array;
	
	/// <summary>
	/// True when the attack was started by a second finger; it picks which loop Attack and
	/// ApplyForce run, and Update clears it when that finger lifts.
	/// </summary>
	private Boolean using_Touch_2;
	
	private AudioSource sound_Source;
	
	private AudioClip sound_Movement;
	private AudioClip sound_Jump;
	
	public void Start ()
	{
		ui_Damage_Number = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Number");
		ui_Damage_Status = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Status");
		
		player_Elements_Combos = (GameInfo_Elements_Combos) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
		player_Stats = (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		
		animator = (Animator) this.gameObject.GetComponentInChildren(typeof(Animator));
		
		player_UI = GameObject.Find("UI_Canvas_Player");
		
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Text_Info = (Text) transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(Text));
		
		effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
		
		particle_System_Steam = (ParticleSystem) transform.FindChild("Particle_System_Steam").GetComponent(typeof(ParticleSystem));
		particle_System_SteamJet_1 = (ParticleSystem) transform.FindChild("Particle_System_SteamJet_1").GetComponent(typeof(ParticleSystem));
		
		// Registers this form as the current player object in the shared stats.
		player_Stats.gameObject_Player = this.gameObject;
		
		player_Stats.is_Attacking = false;
		player_Stats.disable_Regen = false;
		player_Stats.damage_Amount = 15;
		player_Stats.damage_Type = "Fire Water";
		player_Stats.damage_Status_Amount = 0;
		player_Stats.damage_Status_Time = 0;
		player_Stats.speed = 7;
		player_Stats.jump_Toggle = false;
		
		direction_Toggle = 0;
		
		sound_Source = this.GetComponent<AudioSource>();
		
		sound_Movement = (AudioClip)Resources.Load("Sounds/Environment/Rock/Rock_Rolling");
		sound_Jump = (AudioClip)Resources.Load("Sounds/Environment/Rock/Rock_Hit");
		
		// Hands the form description to the player UI, after which the local copy is hidden.
		player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
		
		ui_Text_Info.enabled = false;
		
		StartCoroutine(PlayEffects());
	}
	
	/// <summary>
	/// On the first enable player_Stats is still null because Start has not run, so nothing happens
	/// and Start launches PlayEffects; on later re-enables the effect loop is restarted and the
	/// shared flags and status visuals are reset.
	/// </summary>
	public void OnEnable ()
	{
		if (player_Stats != null)
		{
			StartCoroutine(PlayEffects());
			player_Stats.is_Attacking = false;
			player_Stats.disable_Regen = false;
			player_Stats.jump_Toggle = false;
			player_Stats.immobile = false;
			player_Stats.is_Healing = false;
			player_Stats.is_Regen = false;
			
			//stops the current status particle system
			if (particle_System_Current != null)
			{
				particle_System_Current.GetComponent<ParticleSystem>().Stop();
			}
			
			if (effect_Ice_Block != null)
			{
				effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive(false);
			}
		}
	}
	
	bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

	// Update is called once per frame
	public void Update ()
	{
		if (Input.GetButtonDown("Action")) action_Pressed = true;
		// Cancels the parent's rotation, including the 180 degree turn for facing left.
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		
		//Set mouse position, used for: form attack direction
        if (Input.touchCount > 1)
        {
            mouse_Position = Input.GetTouch(1).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
        }
        else if (Input.touchCount == 1)
        {
            mouse_Position = Input.GetTouch(0).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
        }
		
		particle_System_Steam.transform.LookAt (Camera.main.ScreenToWorldPoint (mouse_Position));
		
		// jump_Toggle stays true until OnCollisionEnter touches something not tagged Player, which
		// blocks jumps in mid-air; VelocityChange adds 7 units per second upward whatever the
		// mass.
		if (player_Stats.ui_Button_Movement_Jump && player_Stats.jump_Toggle == false && player_Stats.immobile == false)
		{
			player_Stats.ui_Button_Movement_Jump = false;
			
			sound_Source.clip = sound_Jump;
			sound_Source.loop = false;
			sound_Source.pitch = UnityEngine.Random.Range (0.8f, 1.1f);
			sound_Source.Play();
			
			animator.SetTrigger("Jump");
			transform.GetComponent<Rigidbody>().AddForce(new Vector3(0,7,0), ForceMode.VelocityChange);
			
			player_Stats.jump_Toggle = true;
		}
		
		// is_Attacking blocks a second Attack while one runs; a first touch that begins off the UI
		// starts a one-finger attack, otherwise a newly begun second touch starts a two-finger
		// attack.
		if (Input.touchCount > 0 && player_Stats.is_Attacking == false && player_Stats.mana_Current >= 20 && player_Stats.immobile == false)
        {
			if (Input.GetTouch(0).phase == TouchPhase.Began && player_Stats.using_UI == false && EventSystem.current.IsPointerOverGameObject (Input.GetTouch(0).fingerId) == false)
			{
				StartCoroutine(Attack("Continuous Fire"));
			}
			else if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && player_Stats.using_UI == false && EventSystem.current.IsPointerOverGameObject (Input.GetTouch(1).fingerId) == false)
			{
				using_Touch_2 = true;
				
				StartCoroutine(Attack("Continuous Fire"));
			}
		}
		else if (using_Touch_2 == true)
		{
			if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				using_Touch_2 = false;
			}
			else if (Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Ended)
			{
				using_Touch_2 = false;
			}
		}
    }
	
	public void FixedUpdate ()
	{
		if (player_Stats.immobile == false)
		{
			if (action_Pressed == true)
			{
				// Destroy is deferred to the end of the frame, so the movement code below still
				// runs for this step.
				Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
				
				player_Elements_Combos.SwitchForm();
				
				Destroy(gameObject);
			}
			
			if (player_Stats.ui_Button_Movement_Right == true)
			{
				if (sound_Source.isPlaying == false)
				{
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play();
				}
				
				animator.SetBool("is_Moving", true);
				
				if (direction_Toggle == 1)
				{
					transform.Rotate(new Vector3(0, -180, 0));
					direction_Toggle = 0;
				}
				
				// The offset is speed times the physics step, e.g. 7 times 0.02 moves 0.14 units
				// per step.
				GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
			}
			else if (player_Stats.ui_Button_Movement_Left == true)
			{
				if (sound_Source.isPlaying == false)
				{
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play();
				}
				
				animator.SetBool("is_Moving", true);
				
				if (direction_Toggle == 0)
				{
					transform.Rotate(new Vector3(0, 180, 0));
					direction_Toggle = 1;
				}
				
				GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position - new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
			}
			else if (Input.GetAxis("Horizontal") == 0)
			{
				if (player_Stats.jump_Toggle == false)
				{
					sound_Source.Stop();
				}
				
				animator.SetBool("is_Moving", false);
			}
		}
		else if (player_Stats.immobile == true)
		{
			sound_Source.Stop();
			animator.SetBool("is_Moving", false);
		}		
		// Cleared after every physics step, so each Action press is acted on once.
		action_Pressed = false;
	}
	
	public void OnCollisionEnter(Collision other)
	{
		// Touching another Player-tagged object does not count as landing.
		if (other.gameObject.tag == "Player")
		{
			return;
		}
		
		player_Stats.jump_Toggle = false;
	}

	//Determines attack types
	public IEnumerator Attack(String attack_Type)
	{
		AudioSource attack_Sound = particle_System_Steam.GetComponent<AudioSource>();
		//Set is attacking to true
		player_Stats.is_Attacking = true;
		
		//Play particle system
		particle_System_Steam.Play ();
		
		//Invokes use mana
		InvokeRepeating("UseMana", 0, 1.0f);
		
		attack_Sound.pitch = UnityEngine.Random.Range(0.8f, 1.1f);
		attack_Sound.Play();
	
		if (attack_Type == "Continuous Fire")
		{
			if (using_Touch_2 == true)
			{
				StartCoroutine(ApplyForce());
				
				// Every 0.5 seconds a sphere of radius 0.5 is swept 7 units toward the aim point,
				// and each non-trigger collider with a Rigidbody gets a message such as "Fire
				// Water|15".
				while (using_Touch_2 == true && player_Stats.mana_Current >= 20)
				{
					//Raycast: create collider tip of particle system, that way it will damage what its hitting, not just ground
					hit_Array = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, 7);
					
					//Loops through raycast contacts
					for (Int32 hit = 0; hit < hit_Array.Length; hit++)
					{
						//Sends attack message
						if (hit_Array[hit].collider.isTrigger == false && hit_Array[hit].collider.GetComponent<Rigidbody>())
						{
							hit_Array[hit].transform.gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
						}
					}
					
					yield return new WaitForSeconds(0.5f);
				}
			}
			else if (using_Touch_2 == false)
			{
				StartCoroutine(ApplyForce());
				
				// The one-finger loop lasts only while exactly one touch is down, so adding a
				// second finger ends it.
				while (Input.touchCount == 1 && player_Stats.mana_Current >= 20)
				{
					//Raycast: create collider tip of particle system, that way it will damage what its hitting, not just ground
					hit_Array = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, 7);
					
					//Loops through raycast contacts
					for (Int32 hit = 0; hit < hit_Array.Length; hit++)
					{
						//Sends attack message
						if (hit_Array[hit].collider.isTrigger == false && hit_Array[hit].collider.GetComponent<Rigidbody>())
						{
							hit_Array[hit].transform.gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
						}
					}
					
					yield return new WaitForSeconds(0.5f);
				}
			}
		}
		
		//Cancel invokes
		CancelInvoke("UseMana");
		particle_System_Steam.Stop();
		attack_Sound.Stop();
		
		player_Stats.is_Attacking = false;
	}
	
	/// <summary>
	/// Pushes rigidbodies every 0.1 seconds along the same sweep as Attack, skipping this form's
	/// own object; the aim point comes from mouse_Position, which Update keeps refreshing.
	/// </summary>
	public IEnumerator ApplyForce()
	{
		Vector3 force_Direction = new Vector3();
		
		//Set mouse position, used for: form attack direction
        if (Input.touchCount > 1)
        {
            mouse_Position = Input.GetTouch(1).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
			
			force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - transform.position;
        }
        else if (Input.touchCount == 1)
        {
            mouse_Position = Input.GetTouch(0).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
			
			force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - transform.position;
        }
		
		if (using_Touch_2 == true)
		{
			// Ends as soon as the touch count is not exactly 2 or mana drops below 20.
			while (Input.touchCount == 2 && player_Stats.mana_Current >= 20)
			{
				force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - transform.position;
				//Raycast: create collider tip of particle system, that way it will push what its hitting, not just ground
				RaycastHit[] hit_Array_Force = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, 7);
				
				//Loops through raycast contacts
				for (Int32 hit = 0; hit < hit_Array_Force.Length; hit++)
				{
					if (hit_Array_Force[hit].transform.gameObject != this.gameObject && hit_Array_Force[hit].collider.isTrigger == false && hit_Array_Force[hit].collider.GetComponent<Rigidbody>())
					{
						//Applies force
						((Rigidbody) hit_Array_Force[hit].transform.GetComponent(typeof(Rigidbody))).AddForce(force_Direction * 10, ForceMode.Force);
					}
				}
				
				yield return new WaitForSeconds(0.1f);
			}
		}
		else if (using_Touch_2 == false)
		{
			while (Input.touchCount == 1 && player_Stats.mana_Current >= 20)
			{
				force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - transform.position;
				//Raycast: create collider tip of particle system, that way it will push what its hitting, not just ground
				RaycastHit[] hit_Array_Force = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, 7);
				
				//Loops through raycast contacts
				for (Int32 hit = 0; hit < hit_Array_Force.Length; hit++)
				{
					if (hit_Array_Force[hit].transform.gameObject != this.gameObject && hit_Array_Force[hit].collider.isTrigger == false && hit_Array_Force[hit].collider.GetComponent<Rigidbody>())
					{
						//Applies force
						((Rigidbody) hit_Array_Force[hit].transform.GetComponent(typeof(Rigidbody))).AddForce(force_Direction * 10, ForceMode.Force);
					}
				}
				
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	
	//Used for invokes
	public void UseMana()
	{
		// Subtracts 20 with no lower bound; only the attack loops check for at least 20.
		player_Stats.mana_Current = player_Stats.mana_Current - 20;		
	}
	
	//Ambient effects
	public IEnumerator PlayEffects()
	{
		AudioSource effect_Sound = particle_System_SteamJet_1.GetComponent<AudioSource>();
		
		while (this.gameObject.activeSelf == true)
		{
			effect_Sound.pitch = UnityEngine.Random.Range(0.8f, 1.1f);
			effect_Sound.Play();
			
			particle_System_SteamJet_1.Play();
		
			particle_System_SteamJet_1.transform.Rotate(new Vector3(UnityEngine.Random.Range(0f, 360), UnityEngine.Random.Range(0f, 360), UnityEngine.Random.Range(0f, 360)));
			
			yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
		}
	}
	
	//Sends damage text information to ui manager
	public void GetUIDamageInfo(String info)
	{
		ui_Damage_Info = info;
		
		ui_Damage_Number_Spawned = (GameObject) Instantiate(ui_Damage_Number, transform.position, Quaternion.identity);
		
		// SetParent keeps the world position, and the position is then set again to the form's
		// position.
		ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
		
		ui_Damage_Number_Spawned.transform.position = transform.position;
		
		// The info string is passed on unchanged to the spawned text.
		ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
	}
	
	//Sends damage status text information to ui manager
	public void GetUIStatusInfo(String info)
	{
		ui_Status_Info = info;
		
		ui_Damage_Status_Spawned = (GameObject) Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
		
		//Sets ui canvas as parent
		ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
		
		//Sets position
		ui_Damage_Status_Spawned.transform.position = transform.position;
		
		//Sends damage information
		ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
	}
	
	//Plays player status effecT system(s)
	public IEnumerator StatusParticles(String particle_System)
	{
		if (particle_System.Contains("True"))
		{
			particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty));
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			if (particle_System.Contains("Ice") == true)
			{
				effect_Ice_Block.gameObject.SetActive(true);
				
				// Grows 0.2 every 0.1 seconds from 0.1, so it stops after 10 steps at 2.1. It
				// stops early if "Ice False" or OnEnable hides the block.
				while (effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf)
				{
					effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.2f, 0.2f, 0.2f);
					
					yield return new WaitForSeconds(0.1f);
				}
			}
		}
		else if (particle_System.Contains("False"))
		{
			particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty));
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			if (particle_System.Contains("Ice") == true)
			{
				effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive(false);
			}
		}
	}
}
