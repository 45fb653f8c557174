/*
 * Runs a heavier player form that moves and jumps like the plant form but attacks by spending 50
 * mana to launch a wave projectile. Start loads the projectile prefab and writes this form's
 * damage and speed into the shared stats. OnEnable clears the status flags when the object is
 * re-enabled. Update turns a new touch into the Attack coroutine, and FixedUpdate moves the body
 * and uses up the Action press by spawning the combo form and destroying this one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;



[System.Serializable]
public class Form_Water_TidalWave : MonoBehaviour
{
	GameInfo_Elements_Combos player_Elements_Combos;
	GameInfo_Player_Stats player_Stats;
	Animator animator;
	Transform particle_System_Current;
	Transform effect_Ice_Block;
	GameObject player_UI;
	
	Transform ui_Canvas;
	Text ui_Text_Info;
	GameObject ui_Damage_Number;
	GameObject ui_Damage_Number_Spawned;
	Vector3 ui_Damage_Number_Position;
	GameObject ui_Damage_Status;
	GameObject ui_Damage_Status_Spawned;
	string ui_Damage_Info;
	string ui_Status_Info;
	
	/// <summary>
	/// 0 while facing right, 1 after the whole object has been turned 180 degrees to face left.
	/// </summary>
	public int direction_Toggle;
	
	GameObject projectile;
	GameObject projectile_Launched;
	AudioSource sound_Source;

	
	
    public void Start()
    {
		projectile				= (GameObject) Resources.Load("Prefabs/Forms/Water/Form_Water_TidalWave_Projectile");
		ui_Damage_Number		= (GameObject) Resources.Load("Prefabs/UI/Text_Damage_Number");
		ui_Damage_Status		= (GameObject) Resources.Load("Prefabs/UI/Text_Damage_Status");
		
		player_Elements_Combos	= (GameInfo_Elements_Combos) GameObject.Find("GameInfo_Scripts_Holder").GetComponent( typeof( GameInfo_Elements_Combos ) );
		player_Stats			= (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent( typeof( GameInfo_Player_Stats ) );
		animator				= (Animator) this.gameObject.GetComponentInChildren( typeof( Animator ) );
		player_UI				= GameObject.Find("UI_Canvas_Player");
		ui_Canvas				= this.transform.FindChild("UI_Canvas");
		ui_Text_Info			= (Text) this.transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent( typeof( Text ) );
		effect_Ice_Block		= this.transform.FindChild("Effect_Ice_Block");
		
		player_Stats.gameObject_Player			= this.gameObject;
		player_Stats.is_Attacking				= false;
		player_Stats.disable_Regen				= false;
		// The wave projectile copies damage_Amount when it is enabled, so this 20 becomes its hit
		// damage.
		player_Stats.damage_Amount				= 20;
		player_Stats.damage_Type				= "Water Water";
		player_Stats.damage_Status_Amount		= 0;
		player_Stats.damage_Status_Time			= 0;
		player_Stats.speed						= 4;
		player_Stats.jump_Toggle				= false;
		
		direction_Toggle						= 0;
		
		sound_Source							= this.GetComponent<AudioSource>();
		
		player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
		
		ui_Text_Info.enabled							= false;
    }
	
	
	
    public void OnEnable()
    {
		// OnEnable runs before Start on the first activation, while player_Stats is still null, so
		// these resets apply only when the object is re-enabled.
		if ( player_Stats != null )
		{
			player_Stats.is_Attacking		= false;
			player_Stats.disable_Regen		= false;
			player_Stats.jump_Toggle		= false;
			player_Stats.immobile			= false;
			
			player_Stats.is_Healing			= false;
			player_Stats.is_Regen			= false;

			if ( particle_System_Current != null )	particle_System_Current.GetComponent<ParticleSystem>().Stop();
			if ( effect_Ice_Block != null )
			{
				effect_Ice_Block.localScale		= new Vector3( 0.1f, 0.1f, 0.1f );
				effect_Ice_Block.gameObject.SetActive(false);
			}
		}
    }
	
	
	
    bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

    public void Update()
    {
		if (Input.GetButtonDown("Action")) action_Pressed = true;
		// FixedUpdate rotates this whole transform to face left, so the canvas is counter-rotated
		// to keep an identity world rotation.
		ui_Canvas.localRotation			= Quaternion.Inverse( this.transform.rotation );
		
		// JUMP FUNCTION (CROSS-PLATFORM)
		if ( player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile )
		{
			// The jump plays whatever clip sound_Source holds, at a random pitch from 0.8 to 1.1.
			player_Stats.ui_Button_Movement_Jump		= false;
			sound_Source.pitch							= Random.Range(0.8f, 1.1f);
			sound_Source.Play();
			
			this.transform.GetComponent<Rigidbody>().AddForce( new Vector3( 0.0f, 7.0f, 0.0f ), ForceMode.VelocityChange );
			player_Stats.jump_Toggle					= true;
		}
		
		// TOUCH INPUTS - ATTACKS
		if ( Input.touchCount > 0 && !player_Stats.is_Attacking && player_Stats.mana_Current >= 50 && !player_Stats.immobile )
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Began && !player_Stats.using_UI )
			{
				if ( !EventSystem.current.IsPointerOverGameObject( Input.GetTouch(0).fingerId ) )
				{
					StartCoroutine( Attack("Single Fire") );
				}
			}			
			else if ( Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && !player_Stats.using_UI )
			{
				if ( !EventSystem.current.IsPointerOverGameObject( Input.GetTouch(1).fingerId ) )
				{
					StartCoroutine( Attack("Single Fire") );
				}
			}
		}
    }

	
	
    public void FixedUpdate()
    {
		// KEYBOARD INPUTS
		if ( !player_Stats.immobile )
		{
			// TRANSFORM FORM "BUTTON"
			if ( action_Pressed == true )
			{
				// Swaps forms; Unity destroys this object at the end of the frame, so the rest of
				// this step still runs.
				Instantiate( player_Elements_Combos.combo, transform.position, Quaternion.identity );
				player_Elements_Combos.SwitchForm();
				Destroy( this.gameObject );
			}
			
			// MOVEMENTS
			if ( player_Stats.ui_Button_Movement_Right )
			{
				animator.SetBool("is_Moving", true);
				if ( direction_Toggle == 1 )
				{
					this.transform.Rotate( new Vector3( 0.0f, -180.0f, 0.0f ) );
					direction_Toggle = 0;
				}
				// With speed 4 and a 0.02 s fixed step, the body moves 0.08 units per step.
				this.GetComponent<Rigidbody>().MovePosition( this.GetComponent<Rigidbody>().position + Vector3.right * player_Stats.speed * Time.deltaTime );
			}
			else if ( player_Stats.ui_Button_Movement_Left )
			{
				animator.SetBool("is_Moving", true);
				if ( direction_Toggle == 0 )
				{
					this.transform.Rotate( new Vector3( 0.0f, 180.0f, 0.0f ) );
					direction_Toggle = 1;
				}
				this.GetComponent<Rigidbody>().MovePosition( this.GetComponent<Rigidbody>().position - Vector3.right * player_Stats.speed * Time.deltaTime );
			}
			else if ( Input.GetAxis("Horizontal") == 0 )
			{
				animator.SetBool("is_Moving", false);
			}
		}
		else if ( player_Stats.immobile == true )
		{
			animator.SetBool("is_Moving", false);
		}
		// Cleared after every physics step, so one press switches forms at most once.
		action_Pressed = false;
    }
	
	
	
	public void OnCollisionEnter( Collision other )
	{
		// CHECK IF INSIDE COLLIDER IS PLAYER FIRST
		if ( other.gameObject.tag == "Player" )		return;
		// Any collision with a non-Player object counts as landing and allows the next jump.
		player_Stats.jump_Toggle = false;
	}
	
	
	
	/// <summary>
	/// Takes the 50 mana up front and holds is_Attacking for 0.1 s, so Update cannot start another
	/// attack in between.
	/// </summary>
	public IEnumerator Attack( string attack_Type )
	{
		player_Stats.mana_Current						-= 50;
		player_Stats.is_Attacking						= true;
		
		if ( attack_Type == "Single Fire" )
		{
			// The wave spawns 15 units toward negative x from this position with no rotation,
			// whichever way the form faces.
			projectile_Launched							= (GameObject) Instantiate( projectile, (transform.position - new Vector3(15f, 0f,0f) ), Quaternion.identity );
		}
		yield return new WaitForSeconds(0.1f);
		player_Stats.is_Attacking						= false;
	}
	
	
	
	public void GetUIDamageInfo( string info )
	{
		ui_Damage_Info				= info;
		
		// Spawns a floating damage number under this form's canvas and forwards the info string to
		// it.
		ui_Damage_Number_Spawned	= (GameObject) Instantiate( ui_Damage_Number, transform.position, Quaternion.identity );
		ui_Damage_Number_Spawned.transform.SetParent( ui_Canvas.transform );
		ui_Damage_Number_Spawned.transform.position	= transform.position;
		ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
	}
	
	public void GetUIStatusInfo( string info )
	{
		ui_Status_Info				= info;

		ui_Damage_Status_Spawned	= (GameObject) Instantiate( ui_Damage_Status, transform.position, Quaternion.identity );
		ui_Damage_Status_Spawned.transform.SetParent( ui_Canvas.transform );
		ui_Damage_Status_Spawned.transform.position	= transform.position;
		ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
	}
	
	
	public IEnumerator StatusParticles( string particle_System )
	{	
		// The argument is a status name plus " True" or " False"; the name selects the child
		// particle system to play or stop.
		if ( particle_System.Contains("True") )
		{
			particle_System_Current			= this.transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", "") );
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			if ( particle_System.Contains("Ice") == true )
			{
				effect_Ice_Block.gameObject.SetActive(true);
				// From 0.1, growing by 0.2 every 0.1 s reaches 2.1 after 10 steps; deactivation by
				// the False branch or OnEnable stops it early.
				while ( effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf )
				{
					effect_Ice_Block.localScale			+= new Vector3(0.2f, 0.2f, 0.2f);
					yield return new WaitForSeconds(0.1f);
				}
			}
		}
		else if ( particle_System.Contains("False") )
		{
			particle_System_Current			= this.transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", "") );
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			if ( particle_System.Contains("Ice") == true )
			{
				effect_Ice_Block.localScale			= new Vector3( 0.1f, 0.1f, 0.1f );
				effect_Ice_Block.gameObject.SetActive(false);
			}
		}
	}
}
