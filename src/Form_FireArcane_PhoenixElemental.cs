/*
 * Controls one player form in Unity. On Start it loads its prefabs and sounds, finds the shared
 * stats and combo components on a holder object, and writes this form's damage, status and speed
 * values into the shared stats. Update reads touch input each frame to start jumps and fire-arrow
 * attacks. FixedUpdate moves the rigidbody from UI button flags, and when Action was pressed it
 * spawns the combo object, switches form and destroys this one. Flags such as jump_Toggle,
 * immobile and disable_Regen live on the shared stats object and link this script with its
 * coroutines. Incoming damage and status messages spawn floating UI text and toggle status
 * particle effects.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

[System.Serializable]
public class Form_FireArcane_PhoenixElemental : MonoBehaviour
{
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Stats player_Stats;

	private Animator animator;

	private Transform particle_System_Current;
	private Transform effect_Ice_Block;

	private GameObject camera_Main;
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
	/// 0 means facing +x and 1 means facing -x; FixedUpdate turns the object by 180 degrees only
	/// when this value disagrees with the pressed direction.
	/// </summary>
	public int direction_Toggle = 0;

	private GameObject attack_FireArrow;
	private GameObject attack_FireArrow_Launched;
	private Transform attack_Pivot;
	private bool is_Attacking_Local;
	private bool is_Shaking;

	private RaycastHit[] hit_Array;

	private Vector3 mouse_Position;

	private AudioSource sound_Source;
	public AudioSource sound_Source_Attack;
	private AudioClip sound_Movement;
	private AudioClip sound_Jump;

	void Start ()
	{
		ui_Damage_Number = (GameObject)Resources.Load ("Prefabs/UI/Text_Damage_Number");	
		ui_Damage_Status = (GameObject)Resources.Load ("Prefabs/UI/Text_Damage_Status");

		attack_FireArrow = (GameObject)Resources.Load ("Prefabs/Forms/Arcane/Form_FireArcane_PhoenixElemental_Attack_FireArrow");
		attack_Pivot = transform.FindChild ("Form_FireArcane_PhoenixElemental_Attack_Pivot");

		// Both components come from the same holder object, so its stats are shared with whatever
		// else reads them there.
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos));
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));

		animator = (Animator)gameObject.GetComponent (typeof(Animator));
		player_UI = GameObject.Find ("UI_Canvas_Player");
		ui_Canvas = transform.FindChild ("UI_Canvas");
		ui_Text_Info = transform.FindChild ("UI_Canvas/Text_Form_Info").GetComponent (typeof(Text)) as Text;

		effect_Ice_Block = transform.FindChild ("Effect_Ice_Block");

		camera_Main = GameObject.FindGameObjectWithTag ("MainCamera");

		// Assigning player stats.
		player_Stats.gameObject_Player = gameObject;
		player_Stats.is_Attacking = false;
		player_Stats.disable_Regen = false;
		// The attack sends these values to the arrow, so damage_Type and damage_Amount arrive as
		// "Arcane|35" and the status values as "Status|Fire|3|3".
		player_Stats.damage_Amount = 35;
		player_Stats.damage_Type = "Arcane";
		player_Stats.damage_Status_Amount = 3;
		player_Stats.damage_Status_Time = 3;
		player_Stats.speed = 7;
		player_Stats.jump_Toggle = false;	
		direction_Toggle = 0;

		// Action Sounds.
		sound_Source = GetComponent<AudioSource> ();
		sound_Movement = (AudioClip)Resources.Load ("Sounds/Environment/Fire/Fire_Heavy");
		sound_Jump = (AudioClip)Resources.Load ("Sounds/Environment/Fire/Fire_Jump");

		// The form's info text is handed to the player UI, and the local copy is then hidden.
		player_UI.SendMessage ("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
		ui_Text_Info.enabled = false;

		// Attack Pivot Default Position.
		attack_Pivot.LookAt (transform.position + new Vector3 (3, 1, 0));
	}

	/// <summary>
	/// On the first activation Unity runs OnEnable before Start, so player_Stats is still null and
	/// the reset only happens on later re-enables.
	/// </summary>
	public virtual void OnEnable ()
	{
		if (player_Stats != null) {
			player_Stats.is_Attacking = false;
			player_Stats.disable_Regen = false;
			player_Stats.jump_Toggle = false;
			player_Stats.immobile = false;
			player_Stats.is_Healing = false;
			player_Stats.is_Regen = false;

			if (particle_System_Current != null)
				particle_System_Current.GetComponent<ParticleSystem> ().Stop ();

			if (effect_Ice_Block != null) {
				// This is the same starting scale StatusParticles uses, so a later freeze grows
				// the ice block from 0.1 again.
				effect_Ice_Block.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive (false);
			}
		}
	}

	bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

	void Update ()
	{
		if (Input.GetButtonDown ("Action")) action_Pressed = true;
		// With the canvas as a child, its world rotation becomes identity, so the UI text does not
		// mirror when the form turns 180 degrees.
		ui_Canvas.localRotation = Quaternion.Inverse (transform.rotation);

		if (Input.touchCount > 1) {
			mouse_Position = Input.GetTouch (1).position;
			// Using the negated camera z as the depth puts ScreenToWorldPoint on the z = 0 plane;
			// a camera at z = -10 gives a depth of 10.
			mouse_Position.z = Camera.main.transform.position.z * -1;
		
		} else if (Input.touchCount == 1) {
			
			mouse_Position = Input.GetTouch (0).position;
			mouse_Position.z = Camera.main.transform.position.z * -1;
		}

		// Clearing the UI flag makes one press give one jump. A jump is refused while already
		// airborne or immobile.
		if (player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile) {
			player_Stats.ui_Button_Movement_Jump = false;

			animator.SetTrigger ("Jump");

			sound_Source.clip = sound_Jump;
			sound_Source.pitch = UnityEngine.Random.Range (0.7f, 0.9f);
			sound_Source.loop = false;
			sound_Source.Play ();

			// VelocityChange adds 14 units per second upward regardless of mass.
			transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, 14, 0), ForceMode.VelocityChange);
			player_Stats.jump_Toggle = true;
			StartCoroutine (JumpDetection ());
		}

		// Attack Raycast.
		if (Input.touchCount > 0) {
			
			// Each attack needs 10 mana, which Attack subtracts. is_Attacking_Local blocks new
			// attacks for the 0.5 seconds the coroutine runs.
			if (!is_Attacking_Local && player_Stats.mana_Current >= 10 && !player_Stats.immobile) {

				// First check for touch input is not attack button.
				if (Input.GetTouch (0).phase == TouchPhase.Began && !player_Stats.using_UI) {
					// Touches that land on a UI element, such as the movement buttons, do not
					// fire.
					if (!EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId)) {
						animator.SetTrigger ("attack");
						StartCoroutine (Attack ("Single Fire"));

						// Returning here stops the second-touch check, so at most one attack
						// starts per frame.
						return;
					}
				}
				// Second check if touch input is from attack button.
				if (Input.touchCount > 1 && Input.GetTouch (1).phase == TouchPhase.Began && !player_Stats.using_UI) {
					if (!EventSystem.current.IsPointerOverGameObject (Input.GetTouch (1).fingerId)) {
						animator.SetTrigger ("attack");
						StartCoroutine (Attack ("Single Fire"));
					}
				}
			}
		}
	}

	void FixedUpdate ()
	{
		if (!player_Stats.immobile) {
			// Forcing Form/ Combo.
			if (action_Pressed == true) {
				// The combo prefab appears where this form stands, and then this form object
				// removes itself.
				Instantiate (player_Elements_Combos.combo, transform.position, Quaternion.identity);
				player_Elements_Combos.SwitchForm ();
				Destroy (gameObject);
			}
		
			if (player_Stats.ui_Button_Movement_Right) {

				if (!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play ();
				}
				animator.SetBool ("is_Moving", true);
				if (direction_Toggle == 1) {
					transform.Rotate (new Vector3 (0, -180, 0));
					direction_Toggle = 0;
				}
			
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 seconds a speed
				// of 7 moves the body 0.14 units per step.
				gameObject.GetComponent<Rigidbody> ().MovePosition (gameObject.GetComponent<Rigidbody> ().position + new Vector3 (player_Stats.speed, 0, 0) * Time.deltaTime);
			} else if (player_Stats.ui_Button_Movement_Left) {

				if (!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play ();
				}
				animator.SetBool ("is_Moving", true);
				if (direction_Toggle == 0) {
					transform.Rotate (new Vector3 (0, 180, 0));
					direction_Toggle = 1;
				}

				gameObject.GetComponent<Rigidbody> ().MovePosition (gameObject.GetComponent<Rigidbody> ().position - new Vector3 (player_Stats.speed, 0, 0) * Time.deltaTime);
			} else if (Input.GetAxis ("Horizontal") == 0) {
				if (!player_Stats.jump_Toggle)
					sound_Source.Stop ();

				animator.SetBool ("is_Moving", false);
			}
		} else if (player_Stats.immobile == true) {

			sound_Source.Stop ();

			animator.SetBool ("is_Moving", false);
		}
		// The flag is cleared every physics step, so one press cannot switch form twice.
		action_Pressed = false;
	}

	void OnCollisionEnter (Collision other)
	{
		// Touching a Player-tagged object does not count as landing; any other contact ends the
		// jump.
		if (other.gameObject.tag == "Player")
			return;

		player_Stats.jump_Toggle = false;
	}

	public virtual IEnumerator Attack (string attack_Type)
	{	
		is_Attacking_Local = true;

		// Disabling mana regen.
		player_Stats.disable_Regen = true;

		player_Stats.mana_Current = player_Stats.mana_Current - 10;

		sound_Source_Attack.Play ();

		// If there are two touches and touch 0 did not just begin, the tap came from the second
		// finger, so the aim uses touch 1.
		if (Input.touchCount > 1 && Input.GetTouch (0).phase != TouchPhase.Began) {
			mouse_Position = Input.GetTouch (1).position;
			mouse_Position.z = Camera.main.transform.position.z * -1;
		} else {
			
			mouse_Position = Input.mousePosition;
			mouse_Position.z = Camera.main.transform.position.z * -1;
		}

		attack_Pivot.LookAt (Camera.main.ScreenToWorldPoint (mouse_Position));

		if (attack_Type == "Single Fire") {
			StartCoroutine (CameraShake ());
			// The arrow spawns at the pivot's launch point, which the LookAt above has just turned
			// toward the tap.
			attack_FireArrow_Launched = (GameObject)Instantiate (attack_FireArrow, attack_Pivot.FindChild ("Attack_LaunchPoint").transform.position, Quaternion.identity);					
			attack_FireArrow_Launched.transform.LookAt (Camera.main.ScreenToWorldPoint (mouse_Position));
			// The arrow gets 30 units per second along its own forward axis, which the LookAt
			// points at the tapped world point.
			attack_FireArrow_Launched.GetComponent<Rigidbody> ().AddRelativeForce (Vector3.forward * 30, ForceMode.VelocityChange);
			attack_FireArrow_Launched.SendMessage ("ReceiveStats", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
			attack_FireArrow_Launched.SendMessage ("ReceiveStatus", "Status|" + "Fire" + "|" + player_Stats.damage_Status_Amount + "|" + player_Stats.damage_Status_Time, SendMessageOptions.DontRequireReceiver);
		}

		// After half a second the pivot returns to its rest aim, regen resumes and a new attack
		// becomes possible.
		yield return new WaitForSeconds (0.5f);

		// Attack Pivot Default Position.
		attack_Pivot.LookAt (transform.position + new Vector3 (3, 1, 0));

		// Enabling mana regen.
		player_Stats.disable_Regen = false;

		is_Attacking_Local = false;
	}

	public virtual IEnumerator JumpDetection ()
	{
		while (player_Stats.jump_Toggle) {
			yield return new WaitForSeconds (0.1f);

			// Every 0.1 seconds the form counts as landed if a 2-unit downward ray hits something
			// and it is not rising.
			if (Physics.Raycast (transform.position, new Vector3 (0, -1, 0), 2) && GetComponent<Rigidbody>().velocity.y <= 0)
				player_Stats.jump_Toggle = false;
		}
	}

	public virtual IEnumerator CameraShake ()
	{
		// 0.2 is passed to the camera's CameraShake handler.
		camera_Main.SendMessage ("CameraShake", 0.2f);

		yield return new WaitForSeconds (0.1f);
	}

	//-------------------------
	// UI Damage Number.
	//-------------------------
	public virtual void GetUIDamageInfo (string info)
	{
		ui_Damage_Info = info;

		// Spawning UI Damage Number.
		ui_Damage_Number_Spawned = (GameObject)Instantiate (ui_Damage_Number, transform.position, Quaternion.identity);
		// Parenting to the local canvas makes the number follow the form; the position is set
		// again after parenting.
		ui_Damage_Number_Spawned.transform.SetParent (ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = transform.position;
		ui_Damage_Number_Spawned.SendMessage ("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
	}

	//-------------------------
	// UI Status.
	//-------------------------
	public virtual void GetUIStatusInfo (string info)
	{
		ui_Status_Info = info;

		// Spawning UI Damage Status.
		ui_Damage_Status_Spawned = (GameObject)Instantiate (ui_Damage_Status, transform.position, Quaternion.identity);
		ui_Damage_Status_Spawned.transform.SetParent (ui_Canvas.transform);
		ui_Damage_Status_Spawned.transform.position = transform.position;
		ui_Damage_Status_Spawned.SendMessage ("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The argument has the form "&lt;Name&gt; True" or "&lt;Name&gt; False"; for example, "Ice
	/// True" plays the child Particle_System_Form_Normal_Status_Ice.
	/// </summary>
	public virtual IEnumerator StatusParticles (string particle_System)
	{
		if (particle_System.Contains ("True")) {
			particle_System_Current = transform.FindChild ("Particle_System_Form_Normal_Status_" + particle_System.Replace (" True", string.Empty));

			particle_System_Current.GetComponent<ParticleSystem> ().Play ();

			if (particle_System.Contains ("Ice") == true) {
				effect_Ice_Block.gameObject.SetActive (true);
				// Starting from 0.1, the block grows 0.2 every 0.1 seconds and stops at 2.1 after
				// ten steps. It stops sooner if a "False" message deactivates it.
				while (effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf) {
					effect_Ice_Block.localScale += new Vector3 (0.2f, 0.2f, 0.2f);
					yield return new WaitForSeconds (0.1f);
				}
			}
		} else if (particle_System.Contains ("False")) {
			particle_System_Current = transform.FindChild ("Particle_System_Form_Normal_Status_" + particle_System.Replace (" False", string.Empty));

			particle_System_Current.GetComponent<ParticleSystem> ().Stop ();

			if (particle_System.Contains ("Ice") == true) {
				effect_Ice_Block.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive (false);
			}
		}
	}
}
