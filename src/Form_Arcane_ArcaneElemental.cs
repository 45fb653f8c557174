/*
 * Runs one player form: it sets the shared player stats on start, then turns jump, move, attack
 * and form-switch input into physics, sound, animation and particle effects. The shared state
 * lives in the GameInfo_Player_Stats component on "GameInfo_Scripts_Holder", which this form both
 * reads and overwrites. Update catches the one-frame Action press, and FixedUpdate consumes it and
 * clears it at the end of each physics step. Coroutines handle the timed parts: the attack pulse,
 * landing checks and status particles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Form_Arcane_ArcaneElemental : MonoBehaviour {
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Stats player_Stats;
	private Animator animator;
	private Transform particle_System_Current;
	private Transform effect_Ice_Block;
	private ParticleSystem effect_Movement;
	private GameObject player_UI;
	private Transform ui_Canvas;
	private UnityEngine.UI.Text ui_Text_Info;
	private GameObject ui_Damage_Number;
	private GameObject ui_Damage_Number_Spawned;
	private Vector3 ui_Damage_Number_Position;
	private GameObject ui_Damage_Status;
	private GameObject ui_Damage_Status_Spawned;
	private string ui_Damage_Info;
	private string ui_Status_Info;
	/// <summary>
	/// 0 means the form is unrotated; 1 means it has been turned 180 degrees on y to face left. The
	/// flag makes each turn happen once per change of direction.
	/// </summary>
	public int direction_Toggle;
	private GameObject attack_Effect;
	private GameObject attack_Effect_Created;
	private RaycastHit[] hit_Array;
	private Vector3 force_Direction;
	private Vector3 mouse_Position;
	private AudioSource sound_Source;
	public AudioSource sound_Source_Attack;
	private AudioClip sound_Movement;
	private AudioClip sound_Jump;
	public Form_Arcane_ArcaneElemental () {
	}
	
	public virtual void Start () {
		// Lifts the form one unit on y when it spawns.
		this.transform.position = this.transform.position + new Vector3 (0, 1, 0);
		ui_Damage_Number = (GameObject)Resources.Load ("Prefabs/UI/Text_Damage_Number");
		ui_Damage_Status = (GameObject)Resources.Load ("Prefabs/UI/Text_Damage_Status");
		attack_Effect = (GameObject)Resources.Load ("Prefabs/Forms/Arcane/Form_Arcane_ArcaneElemental_Attack_Pulse");
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos));
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		animator = (Animator)gameObject.GetComponentInChildren (typeof(Animator));
		player_UI = GameObject.Find ("UI_Canvas_Player");
		ui_Canvas = this.transform.FindChild ("UI_Canvas");
		ui_Text_Info = (UnityEngine.UI.Text)this.transform.FindChild ("UI_Canvas/Text_Form_Info").GetComponent (typeof(UnityEngine.UI.Text));
		effect_Ice_Block = this.transform.FindChild ("Effect_Ice_Block");
		effect_Movement = (ParticleSystem)this.transform.FindChild ("Form_Arcane_ArcaneElemental_Body/ParticleSystem_Form_Arcane_ArcaneElemental_Moving").GetComponent (typeof(ParticleSystem));
		// These stats are shared, so this overwrites whatever the previous form left there. For
		// example, speed 7 here is the value FixedUpdate uses for movement.
		player_Stats.gameObject_Player = gameObject;
		player_Stats.is_Attacking = false;
		player_Stats.disable_Regen = false;
		player_Stats.damage_Amount = 25;
		player_Stats.damage_Type = "Arcane Normal";
		player_Stats.damage_Status_Amount = 0;
		player_Stats.damage_Status_Time = 0;
		player_Stats.speed = 7;
		player_Stats.jump_Toggle = false;
		direction_Toggle = 0;
		sound_Source = this.GetComponent<AudioSource> ();
		sound_Movement = (AudioClip)Resources.Load ("Sounds/Forms/Arcane/Form_Arcane_ArcaneElemental_Movement");
		sound_Jump = (AudioClip)Resources.Load ("Sounds/Forms/Arcane/Form_Arcane_ArcaneElemental_Jump");
		// The info text is passed to the player UI first, and the local copy is then hidden.
		player_UI.SendMessage ("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
		ui_Text_Info.enabled = false;
	}
	
	/// <summary>
	/// Unity calls OnEnable before Start on the first enable, when player_Stats is still null. The
	/// null check skips the reset in that case.
	/// </summary>
	public virtual void OnEnable () {
		if (player_Stats != null) {
			player_Stats.is_Attacking = false;
			player_Stats.disable_Regen = false;
			player_Stats.jump_Toggle = false;
			player_Stats.immobile = false;
			player_Stats.is_Healing = false;
			player_Stats.is_Regen = false;
			if (particle_System_Current != null) particle_System_Current.GetComponent<ParticleSystem> ().Stop ();
			if (effect_Ice_Block != null) {
				// Restores the same starting scale that StatusParticles uses when Ice ends, so a
				// later freeze grows from 0.1 again.
				effect_Ice_Block.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive (false);
			}
		}
	}
	
	bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

	public virtual void Update () {
		if (Input.GetButtonDown ("Action")) action_Pressed = true;
		// Counter-rotates the canvas against the body, so the 180-degree turns do not mirror the
		// floating text.
		ui_Canvas.localRotation = Quaternion.Inverse (this.transform.rotation);
		// The button flag is cleared at once, so one press gives one jump. While jump_Toggle is
		// set, no further jump can start.
		if (player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile) {
			player_Stats.ui_Button_Movement_Jump = false;
			animator.SetTrigger ("Jump");
			sound_Source.clip = sound_Jump;
			sound_Source.pitch = UnityEngine.Random.Range (0.8f, 1.1f);
			sound_Source.loop = false;
			sound_Source.Play ();
			((Rigidbody)this.transform.GetComponent (typeof(Rigidbody))).AddForce (new Vector3 (0, 14, 0), ForceMode.VelocityChange);
			// This flag stays set until JumpDetection sees ground below, which blocks double
			// jumps.
			player_Stats.jump_Toggle = true;
			StartCoroutine (JumpDetection ());
		}
		// An attack needs at least 10 mana, because Attack deducts exactly 10. It also needs no
		// attack in progress and a mobile form.
		if (Input.touchCount > 0 && !player_Stats.is_Attacking && player_Stats.mana_Current >= 10 && !player_Stats.immobile) {
			// Returning here stops a second finger that began in the same frame from starting
			// another attack.
			if (Input.GetTouch (0).phase == TouchPhase.Began && player_Stats.using_UI == false) if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch (0).fingerId) == false) {
				StartCoroutine (Attack ("Single Fire"));
				return;
			}
			if (Input.touchCount > 1 && Input.GetTouch (1).phase == TouchPhase.Began && player_Stats.using_UI == false) if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (Input.GetTouch (1).fingerId) == false) StartCoroutine (Attack ("Single Fire"));
		}
	}
	
	public virtual void FixedUpdate () {
		if (!player_Stats.immobile) {
			if (action_Pressed == true) {
				// Destroy is deferred to the end of the frame, so the rest of this FixedUpdate
				// still runs after the combo object spawns and the form switches.
				Instantiate (player_Elements_Combos.combo, this.transform.position, Quaternion.identity);
				player_Elements_Combos.SwitchForm ();
				UnityEngine.Object.Destroy (gameObject);
			}
			if (player_Stats.ui_Button_Movement_Right) {
				if (!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play ();
				}
				animator.SetBool ("is_Moving", true);
				// Rotates only when the direction changes. Holding right while already facing
				// right does nothing here.
				if (direction_Toggle == 1) {
					this.transform.Rotate (new Vector3 (0, -180, 0));
					direction_Toggle = 0;
				}
				// The movement particles start only if stopped, so they are not restarted every
				// step.
				if (effect_Movement.isStopped) effect_Movement.Play ();
				((Rigidbody)GetComponent (typeof(Rigidbody))).MovePosition (((Rigidbody)GetComponent (typeof(Rigidbody))).position + new Vector3 (player_Stats.speed, 0, 0) * Time.deltaTime);
			} else if (player_Stats.ui_Button_Movement_Left) {
				if (!sound_Source.isPlaying) {
					sound_Source.loop = true;
					sound_Source.clip = sound_Movement;
					sound_Source.Play ();
				}
				animator.SetBool ("is_Moving", true);
				if (direction_Toggle == 0) {
					this.transform.Rotate (new Vector3 (0, 180, 0));
					direction_Toggle = 1;
				}
				if (effect_Movement.isStopped) effect_Movement.Play ();
				((Rigidbody)GetComponent (typeof(Rigidbody))).MovePosition (((Rigidbody)GetComponent (typeof(Rigidbody))).position - new Vector3 (player_Stats.speed, 0, 0) * Time.deltaTime);
			} else if (Input.GetAxis ("Horizontal") == 0) {
				if (!player_Stats.jump_Toggle) sound_Source.Stop ();
				animator.SetBool ("is_Moving", false);
				effect_Movement.Stop ();
			}
		} else {
			// When immobile, the form stops all sound, animation and particles, whether or not a
			// move button is held.
			if (player_Stats.immobile == true) {
				sound_Source.Stop ();
				animator.SetBool ("is_Moving", false);
				effect_Movement.Stop ();
			}
		}
		// Cleared every physics step, so a press is acted on at most once.
		action_Pressed = false;
	}
	
	public virtual void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Player") {
		}
	}
	
	/// <summary>
	/// If more than one touch is down and touch 0 did not just begin, the second finger is taken as
	/// the attack touch; otherwise Input.mousePosition is used. Setting z to minus the camera z
	/// sets the depth for ScreenToWorldPoint. For example, a camera at z = -10 gives a depth of 10.
	/// </summary>
	public virtual IEnumerator Attack (string attack_Type) {
		if (Input.touchCount > 1 && Input.GetTouch (0).phase != TouchPhase.Began) {
			player_Stats.mana_Current = player_Stats.mana_Current - 10;
			mouse_Position = Input.GetTouch (1).position;
			mouse_Position.z = Camera.main.transform.position.z * -1;
			force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - this.transform.position;
		} else {
			player_Stats.mana_Current = player_Stats.mana_Current - 10;
			mouse_Position = Input.mousePosition;
			mouse_Position.z = Camera.main.transform.position.z * -1;
			force_Direction = Camera.main.ScreenToWorldPoint (mouse_Position) - this.transform.position;
		}
		sound_Source_Attack.pitch = UnityEngine.Random.Range (0.7f, 1.1f);
		sound_Source_Attack.Play ();
		player_Stats.is_Attacking = true;
		if (attack_Type == "Single Fire") {
			attack_Effect_Created = (GameObject)Instantiate (attack_Effect, this.transform.position, Quaternion.identity);
			attack_Effect_Created.transform.LookAt (Camera.main.ScreenToWorldPoint (mouse_Position));
			StartCoroutine (AttackEffect (attack_Effect_Created));
			// Sweeps a sphere of radius 1 for up to 7 units toward the aimed point, collecting
			// every collider along the path.
			hit_Array = Physics.SphereCastAll (this.transform.position, 1f, Camera.main.ScreenToWorldPoint (mouse_Position) - this.transform.position, 7f);
			// A target counts only if it is not tagged Player, is not a trigger and has a
			// Rigidbody. It receives "type|amount", for example "Arcane Normal|25", and is then
			// pushed along the aim vector scaled by 1.5.
			for (int hit = 0; hit < hit_Array.Length; hit++) if (hit_Array[hit].transform.tag != "Player" && !hit_Array[hit].collider.isTrigger && hit_Array[hit].collider.GetComponent (typeof(Rigidbody))) {
				hit_Array[hit].transform.gameObject.SendMessage ("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
				((Rigidbody)hit_Array[hit].transform.GetComponent (typeof(Rigidbody))).AddForce (force_Direction * 1.5f, ForceMode.Impulse);
			}
			// Keeps is_Attacking true for 0.1 s, which limits how quickly touches can fire again.
			yield return new WaitForSeconds (0.1f);
		}
		player_Stats.is_Attacking = false;
	}
	
	/// <summary>
	/// Each frame the pulse moves forward at 50 units per second and lerps its scale toward (1, 2,
	/// 7) by 50 times deltaTime. At 0.02 s per frame that factor is 1, so the scale reaches the
	/// target at once. The loop ends when z scale passes 6.9, and the pulse is then destroyed.
	/// </summary>
	public virtual IEnumerator AttackEffect (GameObject effect) {
		Vector3 scale_Expanded = new Vector3 (1, 2, 7);
		while (effect.transform.localScale.z <= 6.9f) {
			effect.transform.Translate (new Vector3 (0, 0, 50) * Time.deltaTime);
			effect.transform.localScale = Vector3.Lerp (effect.transform.localScale, scale_Expanded, 5 * Time.deltaTime * 10);
			yield return new WaitForSeconds (Time.deltaTime);
		}
		UnityEngine.Object.Destroy (effect);
	}
	
	/// <summary>
	/// Checks every 0.1 s until landing. Landing means ground within 2 units straight down while
	/// vertical velocity is not upward, so the check fails during the rising part of the jump.
	/// </summary>
	public virtual IEnumerator JumpDetection () {
		while (player_Stats.jump_Toggle) {
			yield return new WaitForSeconds (0.1f);
			if (Physics.Raycast (this.transform.position, new Vector3 (0, -1, 0), 2f) && GetComponent<Rigidbody>().velocity.y <= 0) player_Stats.jump_Toggle = false;
		}
	}
	
	/// <summary>
	/// Spawns a damage number under the form's canvas at the form's position, then forwards the raw
	/// info string to it.
	/// </summary>
	public virtual void GetUIDamageInfo (string info) {
		ui_Damage_Info = info;
		ui_Damage_Number_Spawned = (GameObject)Instantiate (ui_Damage_Number, this.transform.position, Quaternion.identity);
		ui_Damage_Number_Spawned.transform.SetParent (ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = this.transform.position;
		ui_Damage_Number_Spawned.SendMessage ("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Does the same as GetUIDamageInfo, using the status-text prefab.
	/// </summary>
	public virtual void GetUIStatusInfo (string info) {
		ui_Status_Info = info;
		ui_Damage_Status_Spawned = (GameObject)Instantiate (ui_Damage_Status, this.transform.position, Quaternion.identity);
		ui_Damage_Status_Spawned.transform.SetParent (ui_Canvas.transform);
		ui_Damage_Status_Spawned.transform.position = this.transform.position;
		ui_Damage_Status_Spawned.SendMessage ("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Expects "&lt;Name&gt; True" or "&lt;Name&gt; False" and finds the child
	/// "Particle_System_Form_Normal_Status_&lt;Name&gt;". "True" is tested first. For Ice, the
	/// block grows 0.2 every 0.1 s: from 0.1 it passes 2 after ten steps, about one second. Growth
	/// stops early if the block is deactivated.
	/// </summary>
	public virtual IEnumerator StatusParticles (string particle_System) {
		if (particle_System.Contains ("True")) {
			particle_System_Current = this.transform.FindChild ("Particle_System_Form_Normal_Status_" + particle_System.Replace (" True", string.Empty));
			particle_System_Current.GetComponent<ParticleSystem> ().Play ();
			if (particle_System.Contains ("Ice") == true) {
				effect_Ice_Block.gameObject.SetActive (true);
				while (effect_Ice_Block.localScale.x < 2f && effect_Ice_Block.gameObject.activeSelf) {
					effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3 (0.2f, 0.2f, 0.2f);
					yield return new WaitForSeconds (0.1f);
				}
			}
		} else if (particle_System.Contains ("False")) {
			particle_System_Current = this.transform.FindChild ("Particle_System_Form_Normal_Status_" + particle_System.Replace (" False", string.Empty));
			particle_System_Current.GetComponent<ParticleSystem> ().Stop ();
			// Ending Ice resets the block to 0.1 and hides it, and that also ends any growth loop
			// still running.
			if (particle_System.Contains ("Ice") == true) {
				effect_Ice_Block.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				effect_Ice_Block.gameObject.SetActive (false);
			}
		}
	}
}
