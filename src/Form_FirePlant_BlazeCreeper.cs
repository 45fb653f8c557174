/*
 * Runs one player form: it reads jump, touch and action input, moves a rigidbody left or right,
 * runs a vine attack that drains mana, and shows damage pop-ups and status particles. State shared
 * with other scripts sits on a GameInfo_Player_Stats component found on a holder object; Start
 * fills it, and the other methods read and reset it. Update records input and starts jumps and the
 * Attack coroutine. FixedUpdate uses the stored action press, moves the body and plays sounds.
 * While Attack runs, is_Attacking is true, which blocks movement and new attacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Form_FirePlant_BlazeCreeper : MonoBehaviour {
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Stats player_Stats;
	private Animator animator;
	private Transform particle_System_Current;
	private Transform effect_Ice_Block;
	private Transform form_Body;
	private GameObject player_UI;
	private Transform ui_Canvas;
	private Text ui_Text_Info;
	private GameObject ui_Damage_Number;
	private GameObject ui_Damage_Number_Spawned;
	private Vector3 ui_Damage_Number_Position;
	private GameObject ui_Damage_Status;
	private GameObject ui_Damage_Status_Spawned;
	private string ui_Damage_Info;
	private string ui_Status_Info;
	/// <summary>
	/// 0 is the body's starting facing, used while moving right; 1 means the body has turned 180
	/// degrees to move left.
	/// </summary>
	public int direction_Toggle;
	private Transform vine_Attack;
	/// <summary>
	/// True while a second finger started the attack; Attack keeps draining mana until Update
	/// clears this when a finger lifts.
	/// </summary>
	private bool using_Touch_2;
	private AudioSource sound_Source;
	private AudioClip sound_Movement;
	private AudioClip sound_Jump;

	public void Start() {
		ui_Damage_Number = Resources.Load("Prefabs/UI/Text_Damage_Number") as GameObject;
		ui_Damage_Status = Resources.Load("Prefabs/UI/Text_Damage_Status") as GameObject;
		player_Elements_Combos = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos)) as GameInfo_Elements_Combos;
		player_Stats = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
		animator = gameObject.GetComponentInChildren(typeof(Animator)) as Animator;
		player_UI = GameObject.Find("UI_Canvas_Player");
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Text_Info = (transform.FindChild("UI_Canvas/Text_Form_Info")).GetComponent(typeof(Text)) as Text;
		effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
		vine_Attack = transform.FindChild("Form_FirePlant_BlazeCreeper_Body/Form_FirePlant_BlazeCreeper_Attack");
		form_Body = transform.FindChild("Form_FirePlant_BlazeCreeper_Body");
		// Registers this object as the current player object and clears flags left by any earlier
		// form.
		player_Stats.gameObject_Player = gameObject;
		player_Stats.is_Attacking = false;
		player_Stats.disable_Regen = false;

		// These values are read by Form_FirePlant_BlazeCreeper_Attack to build its damage
		// messages.
		player_Stats.damage_Amount = 10;
		player_Stats.damage_Type = "Fire Plant";
		player_Stats.damage_Status_Amount = 2;
		player_Stats.damage_Status_Time = 5;
		player_Stats.speed = 4;
		player_Stats.jump_Toggle = false;

		direction_Toggle = 0;

		sound_Source = GetComponent<AudioSource>();
		sound_Movement = Resources.Load("Sounds/Forms/Fire/Form_FirePlant_BlazeCreeper_Movement") as AudioClip;
		sound_Jump = Resources.Load("Sounds/Forms/Fire/Form_FirePlant_BlazeCreeper_Jump") as AudioClip;

		// Hands the form's info text to the shared player UI, then hides the local copy.
		player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
		ui_Text_Info.enabled = false;
	}

	public void OnEnable() {
		// player_Stats is null until Start has run, so the first enable does nothing here; later
		// re-enables clear leftover flags, stop any status particle and return the ice block to
		// its hidden 0.1 scale.
		if(player_Stats != null) {
			(transform.GetComponent(typeof(Collider)) as Collider).enabled = true;

			player_Stats.is_Attacking = false;
			player_Stats.disable_Regen = false;
			player_Stats.jump_Toggle = false;
			player_Stats.immobile = false;
			player_Stats.is_Healing = false;
			player_Stats.is_Regen = false;
			if(particle_System_Current != null)
				particle_System_Current.GetComponent<ParticleSystem>().Stop();
			if(effect_Ice_Block != null) {
				effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive(false);
			}
		}
	}

	bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

	public void Update() {
		if (Input.GetButtonDown("Action")) action_Pressed = true;
		// Counter-rotates the child canvas so damage text stays upright whatever the body's
		// rotation.
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		// jump_Toggle stays true while airborne and is cleared by OnCollisionEnter, so a jump
		// can't be repeated in mid-air.
		if(player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile) {
			// Clears the button flag so one press gives exactly one jump.
			player_Stats.ui_Button_Movement_Jump = false;
			animator.SetTrigger("Jump");
			sound_Source.clip = sound_Jump;
			sound_Source.pitch = Random.Range(0.8f, 1.1f);
			sound_Source.loop = false;
			sound_Source.Play();
			// VelocityChange adds 7 units per second upward whatever the body's mass.
			transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 7, 0), ForceMode.VelocityChange);
			player_Stats.jump_Toggle = true;
		} // end jump

		// 20 mana is the cost of one Attack tick, so an attack never starts without enough for its
		// first tick.
		if(Input.touchCount > 0 && !player_Stats.is_Attacking && player_Stats.mana_Current >= 20 && !player_Stats.immobile) {
			if(Input.GetTouch(0).phase == TouchPhase.Began && !player_Stats.using_UI && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
				StartCoroutine(Attack("Single Fire"));
			else if(Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && !player_Stats.using_UI && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId)) {
				using_Touch_2 = true;
				StartCoroutine(Attack("Single Fire"));
			}
		} // end if not attacking
		else if(using_Touch_2 == true) {
			if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended) {
				using_Touch_2 = false;
				return;
			}
			if(Input.touchCount == 2 && Input.GetTouch(1).phase == TouchPhase.Ended)
				using_Touch_2 = false;
		}
	}

	public void FixedUpdate() {
		if(!player_Stats.immobile) {
			if(action_Pressed == true) {
				// Action spawns the combo object here, switches form and destroys this one, so
				// nothing after this point should rely on this form.
				Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
				player_Elements_Combos.SwitchForm();
				Destroy(gameObject);
			} // end switch form
			if(player_Stats.ui_Button_Movement_Right && !player_Stats.is_Attacking) {
				// The looping movement sound starts only when nothing is playing, so a jump clip
				// is not cut off.
				if(!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play();
				}
				animator.SetBool("is_Moving", true);
				if(direction_Toggle == 1) {
					form_Body.Rotate(new Vector3(0, -180, 0));
					direction_Toggle = 0;
				}
				// In FixedUpdate, Time.deltaTime is the fixed step; with speed 4 and a 0.02 s step
				// the body moves 0.08 units per step.
				GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
			} // end un-touch/touch 1 move right
			else if(player_Stats.ui_Button_Movement_Left && !player_Stats.is_Attacking) {
				if(!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play();
				}
				animator.SetBool("is_Moving", true);
				if(direction_Toggle == 0) {
					form_Body.Rotate(new Vector3(0, 180, 0));
					direction_Toggle = 1;
				}
				GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position - new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
			} // end touch 1 move left
			else if(Input.GetAxis("Horizontal") == 0) {
				if(!player_Stats.jump_Toggle)
					sound_Source.Stop();
				animator.SetBool("is_Moving", false);
			} // end keyboard stop move
		} // end immobile
		else if(player_Stats.immobile == true) {
			sound_Source.Stop();
			animator.SetBool("is_Moving", false);
		}
		// Cleared after every physics step so one press acts at most once.
		action_Pressed = false;
	} // end Fixed Update

	public void OnCollisionEnter(Collision other) {
		// Touching a Player-tagged object does not count as landing; any other contact allows
		// jumping again.
		if(other.gameObject.tag == "Player")
			return;
		else
			player_Stats.jump_Toggle = false;
	}

	/// <summary>
	/// Shows the vine and takes 20 mana at once, then 20 more every second while the touch lasts.
	/// With 50 mana: 30, then 10, then the loop ends after about two seconds.
	/// </summary>
	public IEnumerator Attack(string attack_Type) {
		animator.SetBool("is_Moving", false);
		player_Stats.is_Attacking = true;
		animator.SetBool("attacking", true);
		vine_Attack.gameObject.SetActive(true);
		if(using_Touch_2) {
			while(using_Touch_2 && player_Stats.mana_Current >= 20) {
				player_Stats.mana_Current -= 20;
				yield return new WaitForSeconds(1.0f);
			}
		} // end touch 2 true
		else if(!using_Touch_2) {
			// A first-finger attack lasts only while exactly one touch exists, so lifting it or
			// adding a second finger ends it.
			while(Input.touchCount == 1 && player_Stats.mana_Current >= 20) {
				player_Stats.mana_Current -= 20;
				yield return new WaitForSeconds(1.0f);
			}
		} // end touch 1
		vine_Attack.gameObject.SetActive(false);
		animator.SetBool("attacking", false);
		player_Stats.is_Attacking = false;
	} // end attack

	public void GetUIDamageInfo(string info) {
		ui_Damage_Info = info;
		// Each call spawns a new damage number parented to this form's canvas and forwards the
		// text to it.
		ui_Damage_Number_Spawned = Instantiate(ui_Damage_Number, transform.position, Quaternion.identity) as GameObject;
		ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = transform.position;
		ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
	} // end GetUIDamageInfo

	public void GetUIStatusInfo(string info) {
		ui_Status_Info = info;
		// Same as GetUIDamageInfo but with the status prefab.
		ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
		ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
		ui_Damage_Status_Spawned.transform.position = transform.position;
		ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
	} // end GetUIStatusInfo

	/// <summary>
	/// The argument ends in " True" or " False"; the rest names the child
	/// "Particle_System_Form_Normal_Status_" plus that name.
	/// </summary>
	public IEnumerator StatusParticles(string particle_System) {
		if(particle_System.Contains("True")) {
			particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty));
			(particle_System_Current.GetComponent(typeof(ParticleSystem)) as ParticleSystem).Play();
			if(particle_System.Contains("Ice") == true) {
				effect_Ice_Block.gameObject.SetActive(true);
				// From 0.1 the block grows by 0.2 every 0.1 s until x passes 2: ten steps, about
				// one second. It stops early if a False call or OnEnable hides it.
				while(effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf) {
					effect_Ice_Block.localScale += new Vector3(0.2f, 0.2f, 0.2f);
					yield return new WaitForSeconds(0.1f);
				}
			}
		} // end true
		else if(particle_System.Contains("False")) {
			particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty));
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			if(particle_System.Contains("Ice") == true) {
				effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive(false);
			}
		} // end false
	} // end status particle
}
