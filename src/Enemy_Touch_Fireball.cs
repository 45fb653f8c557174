/*
 * Drives a hopping fire enemy: it jumps toward the player while they stay inside its trigger,
 * hurts the player on contact by sending text messages to the shared GameInfo holder, and takes
 * element-scaled damage from the player, hazards and timed status effects. Start looks up scripts,
 * UI and child objects and scales stats by the parent's size and the game difficulty, while
 * OnEnable resets the behaviour flags. The flags is_Moving, is_Jumping, immobile, is_Attacking and
 * is_Affected are shared by the physics callbacks and coroutines and gate one another. Update
 * shows health and, once it reaches zero, grants EXP, may spawn a drop and destroys the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Touch_Fireball : MonoBehaviour 
{
	// GameInfo and Player Scripts
	GameObject gameinfo_Scripts_Holder;
	/// <summary>
	/// Found on the GameInfo_Scripts_Holder object in Start; its difficulty scales stats and its
	/// damage fields feed contact damage and status effects.
	/// </summary>
	GameInfo_Player_Stats player_Stats;
	GameInfo_Player_Dmg_Calc player_Dmg_Calc;
	GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	
	// Particle Systems
	Transform particle_System_Current;
	/// <summary>
	/// The death particle effect; it is sent the enemy type so it can style itself.
	/// </summary>
	GameObject effect_Destroyed;
	Transform effect_Ice_Block;
	
	GameObject enemy_Drop;
	
	// Animations
	Animator animator;
	
	// UI
	Transform ui_Canvas;
	Slider ui_Health;
	Text ui_Text_Info;
	/// <summary>
	/// Prefab spawned by TakeDamage at ui_Damage_Number_Position; callers set that position before
	/// each hit.
	/// </summary>
	GameObject ui_Damage_Number;
	GameObject ui_Damage_Number_Spawned;
	Vector3 ui_Damage_Number_Position;
	GameObject ui_Damage_Status;
	GameObject ui_Damage_Status_Spawned;
	
	// Enemy Stats
	public int health;
	
	/// <summary>
	/// Compared by substring in StatusEffect, so an effect whose name contains this type does
	/// nothing to this enemy.
	/// </summary>
	public string enemy_Type;
	
	public int enemy_Damage;
	public int exp_Value;
	
	public int speed;
	/// <summary>
	/// Holds speed while a slow, freeze or paralysis overwrites it, so speed can be restored when
	/// the effect ends.
	/// </summary>
	float speed_Original;
	
	// Flags
	public bool is_Attacking;
	/// <summary>
	/// Set to true before every contact attack; Attack sends the extra status message only while it
	/// is true.
	/// </summary>
	bool using_Status_Attack;
	
	public bool is_Taking_Damage;
	/// <summary>
	/// While true, new contact status effects and "Status" hazards are ignored, and the water
	/// contact damage tick is blocked.
	/// </summary>
	bool is_Affected;
	
	bool is_Moving;
	bool is_Jumping;
	bool cooldown_Jump;
	bool is_Destroying;
	/// <summary>
	/// Set by freeze and paralysis to block jumping and attacking.
	/// </summary>
	bool immobile;
	
	/// <summary>
	/// Set while touching the player and cleared on exit; a "Continuous" attack loops until it
	/// becomes null.
	/// </summary>
	string collision_Last_Touched;
	
	// Audio
	AudioClip sound_Burning;
	AudioClip sound_Poisoned;
	AudioClip sound_Ice_Growing;
	AudioClip sound_Ice_Shatter;
	AudioClip sound_Electricity;
	
	// Initialize
	public void Start () 
	{
		// Load Resources
		ui_Damage_Number = Resources.Load("Prefabs/UI/Text_Damage_Number") as GameObject;
		ui_Damage_Status = Resources.Load("Prefabs/UI/Text_Damage_Status") as GameObject;
		
		sound_Burning = Resources.Load("Sounds/Status_Effects/Effect_Burning") as AudioClip;
		sound_Poisoned = Resources.Load("Sounds/Status_Effects/Effect_Poisoned") as AudioClip;
		sound_Ice_Growing = Resources.Load("Sounds/Status_Effects/Effect_Ice_Growing") as AudioClip;
		sound_Ice_Shatter = Resources.Load("Sounds/Status_Effects/Effect_Ice_Break") as AudioClip;
		sound_Electricity = Resources.Load("Sounds/Status_Effects/Effect_Electricity") as AudioClip;
		
		// Load GameInfo and Player Script Components
		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
		player_Dmg_Calc = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Dmg_Calc)) as GameInfo_Player_Dmg_Calc;
		player_Lvls_Perks = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks)) as GameInfo_Player_Lvls_Perks;
		
		// Load UI
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Health = transform.FindChild("UI_Canvas/Slider_Health_Bar").GetComponent(typeof(Slider)) as Slider;
		ui_Text_Info = transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Enemy_Info").GetComponent(typeof(Text)) as Text;
		
		// Load Enemy Components
		effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
		
		animator = transform.FindChild("Enemy_Touch_Fireball_Body").GetComponent(typeof(Animator)) as Animator;
		
		// Assignments and Declarations
		health = (int)(50 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		
		enemy_Type = "Fire";
		
		enemy_Damage = (int)(5 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		exp_Value = (int)(10 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		
		speed = 10;
		
		is_Attacking = false;
		
		is_Taking_Damage = false;
		
		is_Destroying = false;
		
		// UI Initialize
		ui_Health.maxValue = health;
		
		// Fills the "DMG" placeholder in the mouse-over text with this enemy's damage.
		ui_Text_Info.text = ui_Text_Info.text.Replace("DMG", enemy_Damage.ToString());
		ui_Text_Info.enabled = false;
	}
	
	// On Enable
	public void OnEnable ()
	{
		// Set Flags
		is_Attacking = false;
		// Unity calls OnEnable before Start on first activation, so the references below can still
		// be null then; hence the null checks.
		is_Taking_Damage = false;
		
		is_Affected = false;
		is_Moving = false;
		is_Jumping = false;
		immobile = false;
		cooldown_Jump = false;
		
		// Prep Status Effects
		if (particle_System_Current != null)
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
		
		if (effect_Ice_Block != null)
		{
			// The ice block must restart at 0.1 scale because the freeze effect grows it in 0.1
			// steps until it reaches 1.
			effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			effect_Ice_Block.gameObject.SetActive(false);
		}
	}

	// Update
	public void Update () 
	{
		// UI Canvas
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		// The canvas gets the inverse of the body's rotation, so the health bar stays upright
		// while the body turns.
		ui_Health.value = health;
		
		// Destroy
		if(health <= 0 && !is_Destroying)
		{
			// Set first so the death block runs only once, even though the parent is destroyed
			// only at the end of the frame.
			is_Destroying = true;
			
			// Increase Exp
			player_Lvls_Perks.exp += exp_Value;
			gameinfo_Scripts_Holder.SendMessage("SpawnExpLvlGain", "+" + exp_Value.ToString() + " EXP", SendMessageOptions.DontRequireReceiver);
			
			effect_Destroyed = Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), transform.position, Quaternion.identity) as GameObject;
			effect_Destroyed.SendMessage("ParticleSystemLoop", enemy_Type, SendMessageOptions.DontRequireReceiver);

			// A float in 0 to 3 rounds to 1 only for values near 0.5 to 1.5, so about one death in
			// three spawns a Fire element.
			if (Mathf.Round(Random.Range(0, 3f)) == 1)
			{
				if (Mathf.Round(Random.Range(0, 3f)) == 1)
				{
					enemy_Drop = Instantiate(Resources.Load("Prefabs/Elements/Element_Fire"), transform.position, Quaternion.identity) as GameObject;
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					enemy_Drop = Instantiate(Resources.Load("Prefabs/Elements/Element_Fire"), transform.position, Quaternion.identity) as GameObject;
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
			}
			// The parent is destroyed, not this object, because the parent's scale holds the
			// enemy's size and it owns the whole enemy.
			Destroy(transform.parent.gameObject);
		}
	}
	
	// Cooldown timer
	public IEnumerator Cooldown () 
	{
		// A second call during the 0.5 s window returns at once, so it does not shorten or extend
		// the running cooldown.
		if (!cooldown_Jump)
		{		
			cooldown_Jump = true;
			
			yield return new WaitForSeconds(0.5f);
			
			cooldown_Jump = false;
		}
	}
	
	public void OnTriggerStay (Collider other) 
	{
		// A jump starts only when every movement flag is clear; freeze, paralysis and the cooldown
		// all block it.
		if (other.tag == "Player" && !is_Moving && !is_Jumping && !immobile && !cooldown_Jump)
		{			
			is_Moving = true;
			is_Jumping = true;
			animator.SetTrigger("Jumped");
			
			// The horizontal push points toward the player, negative x when the player is to the
			// left.
			if (player_Stats.gameObject_Player.transform.position.x < transform.position.x)
			{
				// Both Random.Range bounds of the vertical part are ints, so the int overload is
				// used and the max is excluded: speed 10 gives 5 to 9. A slow that sets speed
				// lowers the jump.
				GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-0.5f, -5.0f), Random.Range(speed/2, speed), 0), ForceMode.VelocityChange);
				is_Moving = false;
			}
			else
			{
				GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(0.5f, 5.0f), Random.Range(speed/2, speed), 0), ForceMode.VelocityChange);
				is_Moving = false;
			}
			// Starts the 0.5 s cooldown so the trigger, which fires every physics step, cannot
			// start another jump at once.
			StartCoroutine(Cooldown());
		}
	}
	
	public void OnCollisionEnter (Collision other) 
	{
		if (other.gameObject.tag == "Player")
		{			
			// The first contact point is where the damage number for this hit will appear.
			ui_Damage_Number_Position = other.contacts[0].point;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = true;
				StartCoroutine(Attack("Single"));
			}
			// Applies the player's current damage type as a status effect to this enemy, unless
			// one is already running.
			if (!is_Affected)
				StartCoroutine(StatusEffect(player_Stats.damage_Type, player_Stats.damage_Status_Amount, player_Stats.damage_Status_Time));
		}

		// Touching anything other than the player or a projectile counts as landing and allows the
		// next jump.
		if (other.gameObject.tag != "Player" && other.gameObject.tag != "Projectile_Player" && !other.gameObject.name.Contains("Projectile"))
			is_Jumping = false;
	}
	
	
	/// <summary>
	/// Unity runs this collision message as a coroutine, so the wait below spreads the water damage
	/// over time without blocking other messages.
	/// </summary>
	public IEnumerator OnCollisionStay (Collision other) 
	{
		if (other.gameObject.tag == "Player")
		{
			collision_Last_Touched = other.gameObject.tag;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = true;
				StartCoroutine(Attack("Single"));
			}
			
			if (player_Stats.damage_Type.Contains("Water") && !is_Affected)
			{
				ui_Damage_Number_Position = other.contacts[0].point;
				// Water contact deals a fifth of the player's damage, which TakeDamage then
				// doubles: 25 gives 5, then 10 off health, at most once a second through
				// is_Affected.
				TakeDamage(player_Stats.damage_Amount/5, player_Stats.damage_Type);
				is_Affected = true;
				yield return new WaitForSeconds(1.0f);
				is_Affected = false;
			}
		}
	}
	
	public void OnCollisionExit (Collision other) 
	{
		collision_Last_Touched = null;
	}

	public IEnumerator Attack (string attack_Type)
	{			
		// is_Attacking stays true for the whole attack, so the contact callbacks, which start a
		// new attack every physics step, cannot stack damage.
		if (!is_Attacking && !immobile)
		{
			if (attack_Type == "Single")
			{
				is_Attacking = true;
				if (!player_Dmg_Calc.is_Affected && using_Status_Attack == true)
					gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3" , SendMessageOptions.DontRequireReceiver);
				// The damage text has the form "type | amount", e.g. "Fire | 5", for the holder's
				// DamageSolver.
				gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString() , SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(0.5f);
			}
			else if (attack_Type == "Continuous")
			{
				is_Attacking = true;
				// Runs until OnCollisionExit clears collision_Last_Touched, sending damage every
				// 0.5 s.
				while (collision_Last_Touched != null)
				{
					if (!player_Dmg_Calc.is_Affected && using_Status_Attack == true)
						gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3" , SendMessageOptions.DontRequireReceiver);
					gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString() , SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(0.5f);
				}
			}
			is_Attacking = false;
		}
	}
	
	// Take Damage
	public void TakeDamage(int damage_Amount, string damage_Type)
	{
		ui_Damage_Number_Spawned = Instantiate(ui_Damage_Number, transform.position, Quaternion.identity) as GameObject;
		ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = ui_Damage_Number_Position;
		
		// The first matching check wins: Water or Rock doubles, Fire is normal, Plant, Ice or Air
		// halves with integer division (7 becomes 3), and other types are normal. A type holding
		// both "Water" and "Fire" is doubled.
		if (damage_Type.Contains("Water") || damage_Type.Contains("Rock")) 
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount * 2).ToString() , SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount * 2;
		}
		else if (damage_Type.Contains("Fire"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString() , SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount;
		}
		else if (damage_Type.Contains("Plant") || damage_Type.Contains("Ice") || damage_Type.Contains("Air"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount/2).ToString() , SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount/2;
		}
		else 
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString() , SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount;
		}
	}
	
	public IEnumerator StatusEffect(string effect, int damage, int time)
	{
		// Set before any branch so that contact, water ticks and hazards cannot stack a second
		// effect while this one runs.
		is_Affected = true;
		
		// Each effect is skipped if the enemy's own type contains its name, so Fire does not burn
		// this enemy.
		if (effect.Contains("Fire") && !enemy_Type.Contains("Fire")) 
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Burned" , SendMessageOptions.DontRequireReceiver);
			
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Fire");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Burning;
			GetComponent<AudioSource>().Play();
			
			// Burns once per second for time ticks, and the damage is scaled by TakeDamage using
			// the effect name as the type.
			for (int burn = 0; burn < time; burn++) 
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1);
			}
			
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			
			is_Affected = false;
		}
		if (effect.Contains("Poison") && !enemy_Type.Contains("Poison")) 
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Poisoned" , SendMessageOptions.DontRequireReceiver);
			
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Poison");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Poisoned;
			GetComponent<AudioSource>().Play();
			
			for (int poison = 0; poison < time; poison++) 
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1);
			}
			
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			
			is_Affected = false;
		}
		if (effect.Contains("Sticky") && !enemy_Type.Contains("Sticky")) 
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed" , SendMessageOptions.DontRequireReceiver);
			
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Sticky");
			particle_System_Current.GetComponent<ParticleSystem>().Play();

			speed_Original = speed;
			
			for (int sticky = 0; sticky < time; sticky++) 
			{
				// Each tick overwrites speed with the damage value, which here is the slowed speed
				// and not damage.
				speed = damage;
				yield return new WaitForSeconds(1);
			}
			
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			speed = (int)speed_Original;
			
			is_Moving = false;
			is_Jumping = false;
			is_Affected = false;
		}
		if (effect.Contains("Ice") && !enemy_Type.Contains("Ice")) 
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Frozen" , SendMessageOptions.DontRequireReceiver);
			
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Ice");
			speed_Original = speed;
			
			effect_Ice_Block.gameObject.SetActive(true);
			
			GetComponent<AudioSource>().clip = sound_Ice_Growing;
			GetComponent<AudioSource>().Play();
			
			// Grows the block 0.1 every 0.1 s from its reset scale of 0.1 up to 1, about a second,
			// before the freeze itself starts.
			while (effect_Ice_Block.localScale.x < 1)
			{
				effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.1f, 0.1f, 0.1f);
				yield return new WaitForSeconds(0.1f);
			}
			
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			for (int ice = 0; ice < time; ice++) 
			{
				speed = damage;
				
				// Each freeze tick sets the flags that block jumping and attacking, and after a
				// second they are cleared together.
				immobile = true;
				is_Moving = true;
				
				is_Attacking = true;
				
				yield return new WaitForSeconds(1);
			}
			
			effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			effect_Ice_Block.gameObject.SetActive(false);
			
			GetComponent<AudioSource>().clip = sound_Ice_Shatter;
			GetComponent<AudioSource>().Play();
			
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			speed = (int)speed_Original;
			
			immobile = false;
			
			is_Jumping = false;
			is_Moving = false;
			
			is_Attacking = false;
			
			is_Affected = false;
		}
		// Paralysis deals damage each tick as a burn does and also holds the enemy still as a
		// freeze does.
		if (effect.Contains("Electricity") && !enemy_Type.Contains("Electricity")) 
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed" , SendMessageOptions.DontRequireReceiver);
			
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Electricity");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			
			speed_Original = speed;
			
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Electricity;
			GetComponent<AudioSource>().Play();
			
			for (int electricity = 0; electricity < time; electricity++) 
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				speed = damage;
				
				immobile = true;
				is_Moving = true;
				
				is_Attacking = true;
				
				yield return new WaitForSeconds(1);
			}
			
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			
			speed = (int)speed_Original;
			
			immobile = false;
			
			is_Jumping = false;
			is_Moving = false;
			
			is_Attacking = false;
			
			is_Affected = false;
		}
		if (effect.Contains("Movement"))
		{
			ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			
			// For Movement effects, damage is the speed to use: above 0 is a slow, and exactly 0
			// paralyses and blocks jumping and attacking.
			if (damage > 0) 
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed" , SendMessageOptions.DontRequireReceiver);
			else if (damage == 0) 
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed" , SendMessageOptions.DontRequireReceiver);
			
			speed_Original = speed;
			
			for (int movement = 0; movement < time; movement++) 
			{
				speed = damage;
				
				if (damage == 0)
				{
					immobile = true;
					
					is_Jumping = true;
					is_Moving = true;
					
					is_Attacking = true;
				}
				
				yield return new WaitForSeconds(1);
			}
			
			speed = (int)speed_Original;
			
			immobile = false;
			
			is_Jumping = false;
			is_Moving = false;
			
			is_Attacking = false;
			
			is_Affected = false;
		}
		else 
			is_Affected = false;
	}
	
	// Hazard Damage
	public void HazardDamage(string damage_Info)
	{		
		// Hazard damage numbers appear at the enemy's centre, since there is no contact point.
		ui_Damage_Number_Position = transform.position;
		if (damage_Info.Contains("Status") && !is_Affected) 
		{
			// Status text has the form "Status|effect|damage|time". With "Status|Fire|3|5" each
			// step drops up to the next '|', which gives effect "Fire", damage 3 and time 5. Int
			// parsing throws on a bad number.
			damage_Info = damage_Info.Remove(0, (damage_Info.IndexOf("|") + 1));
			string effect = damage_Info.Remove(damage_Info.IndexOf("|"));
			
			damage_Info = damage_Info.Remove(0, (damage_Info.IndexOf("|") + 1));
			int damage = int.Parse(damage_Info.Remove(damage_Info.IndexOf("|")));
			
			damage_Info = damage_Info.Remove(0, (damage_Info.IndexOf("|") + 1));
			int time = int.Parse(damage_Info);

			StartCoroutine(StatusEffect(effect, damage, time));
		}
		else if (!damage_Info.Contains("Status")) 
			TakeDamage(int.Parse(damage_Info.Remove(0, (damage_Info.IndexOf("|") + 1))), damage_Info.Remove(damage_Info.IndexOf("|")));
	}
}
