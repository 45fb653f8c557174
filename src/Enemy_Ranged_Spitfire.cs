/*
 * Runs one stationary plant-type enemy that shoots projectiles at the player, takes damage scaled
 * by element, suffers timed status effects, and dies with experience, particles and an occasional
 * drop. Start caches prefabs, sounds and the shared stats components found on the scene object
 * named "GameInfo_Scripts_Holder", then derives health, damage and experience from the parent's
 * scale and the game difficulty. Trigger and collision callbacks start the Attack coroutine, and
 * contact with the player also starts StatusEffect with the player's current damage type.
 * TakeDamage, StatusEffect and HazardDamage all lower the shared health field, and Update checks
 * it each frame to handle death once. Flags such as is_Attacking, is_Affected and immobile are
 * shared between the coroutines and gate which ones may start.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class Enemy_Ranged_Spitfire : MonoBehaviour
{
	private GameObject gameinfo_Scripts_Holder;

	private GameInfo_Player_Stats player_Stats;

	private GameInfo_Player_Dmg_Calc player_Dmg_Calc;

	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;

	/// <summary>
	/// Particle system of the status effect that last ran; OnEnable stops it so a re-enabled enemy
	/// does not keep showing an old effect.
	/// </summary>
	private Transform particle_System_Current;

	private Transform projectile_Launcher;

	private UnityEngine.Object projectile;

	private GameObject projectile_Launched;

	private GameObject effect_Destroyed;

	private Transform effect_Ice_Block;

	private GameObject enemy_Drop;

	private Transform ui_Canvas;

	private Slider ui_Health;

	private Text ui_Text_Info;

	private GameObject ui_Damage_Number;

	private GameObject ui_Damage_Number_Spawned;

	/// <summary>
	/// World point where the next damage number appears: the player contact point on collision, or
	/// this enemy's position for status and hazard damage.
	/// </summary>
	private Vector3 ui_Damage_Number_Position;

	private GameObject ui_Damage_Status;

	private GameObject ui_Damage_Status_Spawned;

	public int health;

	public string enemy_Type;

	public int enemy_Damage;

	public int exp_Value;

	public int speed;

	/// <summary>
	/// Speed saved before a slowing or freezing effect overwrites speed, and cast back to int when
	/// the effect ends.
	/// </summary>
	private float speed_Original;

	public bool is_Attacking;

	/// <summary>
	/// Picks which message Attack sends to the projectile: true sends a Fire status payload, false
	/// a plain damage payload. It is set just before each Attack call.
	/// </summary>
	private bool using_Status_Attack;

	public bool is_Taking_Damage;

	private bool is_Affected;

	private bool is_Moving;

	private bool direction_Toggle;

	private bool warp_Cooldown;

	private bool is_Jumping;

	private bool is_Destroying;

	private bool immobile;

	/// <summary>
	/// Holds "Player" while a collision with the player lasts; the Continuous attack loop runs only
	/// while it is non-null.
	/// </summary>
	private string collision_Last_Touched;

	private AudioClip sound_Attack;

	private AudioClip sound_Burning;

	private AudioClip sound_Poisoned;

	private AudioClip sound_Ice_Growing;

	private AudioClip sound_Ice_Shatter;

	private AudioClip sound_Electricity;

	public Enemy_Ranged_Spitfire()
	{
		
	}

	public virtual void Start()
	{
		ui_Damage_Number = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Number");
		ui_Damage_Status = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Status");
		sound_Attack = GetComponent<AudioSource>().clip;
		sound_Burning = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Burning");
		sound_Poisoned = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Poisoned");
		sound_Ice_Growing = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Ice_Growing");
		sound_Ice_Shatter = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Ice_Break");
		sound_Electricity = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Electricity");
		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		player_Dmg_Calc = (GameInfo_Player_Dmg_Calc)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Dmg_Calc));
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks));
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Health = (Slider)transform.FindChild("UI_Canvas/Slider_Health_Bar").GetComponent(typeof(Slider));
		ui_Text_Info = (Text)transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Enemy_Info").GetComponent(typeof(Text));
		effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
		projectile_Launcher = transform.FindChild("Enemy_Ranged_Spitfire_Head/Projectile_Launcher");
		projectile = Resources.Load("Prefabs/Worlds/World_Fire/Enemy_Projectiles/Enemy_Ranged_Spitfire_Projectile");
		// Stats scale with the parent's x scale and the difficulty, truncated to int: for example
		// a parent scale of 2 and a difficulty of 1.5 give health 30*2*1.5 = 90, damage 6 and
		// experience 30.
		health = (int)(30 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		enemy_Type = "Plant";
		enemy_Damage = (int)(2 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		exp_Value = (int)(10 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		speed = 10;
		is_Attacking = false;
		is_Taking_Damage = false;
		is_Destroying = false;
		// The health bar's maximum is fixed to the starting health, so later reductions show as a
		// fraction of it.
		ui_Health.maxValue = health;
		// Fills the "DMG" placeholder in the info panel text with the computed damage; this only
		// works once, because the placeholder is gone after the first replacement.
		ui_Text_Info.text = ui_Text_Info.text.Replace("DMG", enemy_Damage.ToString());
		ui_Text_Info.enabled = false;
	}

	/// <summary>
	/// Resets every state flag when the object is re-enabled. On the first activation this runs
	/// before Start, so the particle and ice block references may still be null, which is why they
	/// are checked.
	/// </summary>
	public virtual void OnEnable()
	{
		is_Attacking = false;
		is_Taking_Damage = false;
		is_Affected = false;
		is_Moving = false;
		warp_Cooldown = false;
		is_Jumping = false;
		immobile = false;
		if (particle_System_Current != null)
		{
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
		}
		if (effect_Ice_Block != null)
		{
			// Puts the ice block back at its starting size, because the Ice effect grows it from
			// 0.1 up to 1.
			effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			effect_Ice_Block.gameObject.SetActive(false);
		}
	}

	public virtual void Update()
	{
		// Counter-rotates the canvas by this object's rotation so the health bar and text keep
		// their world orientation while the enemy turns.
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		ui_Health.value = health;
		// is_Destroying makes the death handling run only once, even though Destroy does not take
		// effect until the end of the frame.
		if (health <= 0 && !is_Destroying)
		{
			is_Destroying = true;
			player_Lvls_Perks.exp = player_Lvls_Perks.exp + exp_Value;
			gameinfo_Scripts_Holder.SendMessage("SpawnExpLvlGain", "+" + exp_Value.ToString() + " EXP", SendMessageOptions.DontRequireReceiver);
			effect_Destroyed = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), transform.position, Quaternion.identity);
			effect_Destroyed.SendMessage("ParticleSystemLoop", enemy_Type, SendMessageOptions.DontRequireReceiver);
			// Mathf.Round of a value in 0 to 3 equals 1 only for values between about 0.5 and 1.5,
			// so each roll succeeds about one time in three.
			if (Mathf.Round(UnityEngine.Random.Range(0f, 3f)) == 1)
			{
				if (Mathf.Round(UnityEngine.Random.Range(0f, 3f)) == 1)
				{
					enemy_Drop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Elements/Element_Plant"), transform.position, Quaternion.identity);
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					enemy_Drop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Elements/Element_Plant"), transform.position, Quaternion.identity);
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
			}
			// The parent object is destroyed, so the whole enemy hierarchy goes, not just this
			// component's object.
			UnityEngine.Object.Destroy(transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Fires a plain projectile whenever the player stays inside the trigger range, as long as no
	/// attack is running and the enemy is not frozen or paralyzed.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player" && !is_Attacking && !immobile)
		{
			using_Status_Attack = false;
			StartCoroutine_Auto(Attack("Single"));
		}
	}

	/// <summary>
	/// Clears warp_Cooldown after a random 1 to 2 seconds.
	/// </summary>
	public virtual IEnumerator WarpCooldown()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
		warp_Cooldown = false;
	}

	/// <summary>
	/// On first contact with the player, the enemy fires a Fire status projectile back unless the
	/// player is attacking. It also receives the player's current damage type, status amount and
	/// status duration as a status effect, unless one is already running.
	/// </summary>
	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Only the first contact point is used to place the damage number.
			ui_Damage_Number_Position = other.contacts[0].point;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = true;
				StartCoroutine_Auto(Attack("Single"));
			}
			if (!is_Affected)
			{
				StartCoroutine_Auto(StatusEffect(player_Stats.damage_Type, player_Stats.damage_Status_Amount, player_Stats.damage_Status_Time));
			}
		}
	}

	/// <summary>
	/// While contact lasts and the player is not attacking, it keeps trying plain attacks; Attack's
	/// own guard on is_Attacking stops them from overlapping.
	/// </summary>
	public virtual void OnCollisionStay(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			collision_Last_Touched = other.gameObject.tag;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = false;
				StartCoroutine_Auto(Attack("Single"));
			}
		}
	}

	public virtual void OnCollisionExit(Collision other)
	{
		collision_Last_Touched = null;
	}

	/// <summary>
	/// Each call plays the attack sound with a random pitch between 0.9 and 1.1. "Single" fires one
	/// aimed projectile and holds is_Attacking for a random 1 to 3 seconds, which spaces out shots.
	/// "Continuous" sends damage straight to the holder every half second until contact with the
	/// player ends.
	/// </summary>
	public virtual IEnumerator Attack(string attack_Type)
	{
		if (!is_Attacking && !immobile)
		{
			// While a status effect is running, the AudioSource keeps that effect's clip, so Play
			// restarts the effect sound instead of the attack sound.
			if (!is_Affected)
				GetComponent<AudioSource>().clip = sound_Attack;
			GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			GetComponent<AudioSource>().Play();
			if (attack_Type == "Single")
			{
				is_Attacking = true;
				projectile_Launched = (GameObject)UnityEngine.Object.Instantiate(projectile, projectile_Launcher.position, projectile_Launcher.rotation);
				// Scales the projectile by this object's x scale, so larger enemies fire larger
				// shots.
				projectile_Launched.transform.localScale = projectile_Launched.transform.localScale * transform.localScale.x;
				if (using_Status_Attack == true)
				{
					projectile_Launched.SendMessage("UpdateProjectileStats", "Status " + "Fire" + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
					// Stops the new projectile from colliding with the launcher it spawns inside.
					Physics.IgnoreCollision(projectile_Launcher.GetComponent<Collider>(), projectile_Launched.gameObject.GetComponent<Collider>());
					projectile_Launched.transform.LookAt(player_Stats.gameObject_Player.transform.position);
					// VelocityChange applies an immediate change of 20 units per second along the
					// projectile's forward axis, which LookAt has just pointed at the player.
					projectile_Launched.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 20, ForceMode.VelocityChange);
					yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
					is_Attacking = false;
				}
				else
				{
					projectile_Launched.SendMessage("UpdateProjectileStats", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
					Physics.IgnoreCollision(projectile_Launcher.GetComponent<Collider>(), projectile_Launched.gameObject.GetComponent<Collider>());
					projectile_Launched.transform.LookAt(player_Stats.gameObject_Player.transform.position);
					projectile_Launched.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 20, ForceMode.VelocityChange);
					yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
				}
			}
			else if (attack_Type == "Continuous")
			{
				is_Attacking = true;
				// The loop ends only when OnCollisionExit clears collision_Last_Touched; each pass
				// waits half a second, so damage arrives twice a second.
				while (collision_Last_Touched != null)
				{
					if (!player_Dmg_Calc.is_Affected && using_Status_Attack == true)
					{
						// Also sends a 3-second status of this enemy's type, but only when the
						// player has no effect running and the status flag is set.
						gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3", SendMessageOptions.DontRequireReceiver);
					}
					gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
					yield return new WaitForSeconds(0.5f);
				}
			}
			is_Attacking = false;
		}
	}

	/// <summary>
	/// Applies element multipliers in a fixed order, where the first match wins. Fire, Poison, Ice
	/// or Air deal double, Plant normal, Water or Rock half with integer division (5 becomes 2),
	/// and anything else normal. A type string holding both "Fire" and "Water" is therefore
	/// doubled.
	/// </summary>
	public virtual void TakeDamage(int damage_Amount, string damage_Type)
	{
		ui_Damage_Number_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Number, transform.position, Quaternion.identity);
		ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
		// Moves the spawned number to the stored hit point after parenting it to this enemy's
		// canvas.
		ui_Damage_Number_Spawned.transform.position = ui_Damage_Number_Position;
		if (damage_Type.Contains("Fire") || damage_Type.Contains("Poison") || damage_Type.Contains("Ice") || damage_Type.Contains("Air"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount * 2).ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount * 2;
		}
		else if (damage_Type.Contains("Plant"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount;
		}
		else if (damage_Type.Contains("Water") || damage_Type.Contains("Rock"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount / 2).ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount / 2;
		}
		else
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount;
		}
	}

	/// <summary>
	/// Runs each matching effect one after another in a single coroutine, and an effect is skipped
	/// when this enemy's type contains the same word. is_Affected stays true for the whole run,
	/// which keeps collisions and hazards from starting another effect meanwhile.
	/// </summary>
	public virtual IEnumerator StatusEffect(string effect, int damage, int time)
	{
		is_Affected = true;
		if (effect.Contains("Fire") && !enemy_Type.Contains("Fire"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Burned", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Fire");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Burning;
			GetComponent<AudioSource>().Play();
			int burn = 0;
			// Damage is dealt immediately and then once per second, `time` times in all: damage 4
			// for 3 seconds calls TakeDamage(4, "Fire") three times, and with doubling that totals
			// 24.
			while (burn < time)
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1);
				burn++;
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			is_Affected = false;
		}
		if (effect.Contains("Poison") && !enemy_Type.Contains("Poison"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Poisoned", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Poison");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Poisoned;
			GetComponent<AudioSource>().Play();
			int poison = 0;
			while (poison < time)
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1);
				poison++;
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			is_Affected = false;
		}
		if (effect.Contains("Sticky") && !enemy_Type.Contains("Sticky"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Sticky");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			speed_Original = speed;
			int sticky = 0;
			while (sticky < time)
			{
				// Speed is replaced by the damage value rather than lowered by it, so here damage
				// means the slowed speed.
				speed = damage;
				yield return new WaitForSeconds(1);
				sticky++;
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			speed = (int)speed_Original;
			is_Moving = false;
			is_Jumping = false;
			is_Affected = false;
		}
		if (effect.Contains("Ice") && !enemy_Type.Contains("Ice"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Frozen", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Ice");
			speed_Original = speed;
			effect_Ice_Block.gameObject.SetActive(true);
			GetComponent<AudioSource>().clip = sound_Ice_Growing;
			GetComponent<AudioSource>().Play();
			// Grows the ice block by 0.1 every 0.1 seconds from its reset size of 0.1, so it
			// reaches full size after roughly nine or ten steps, before the freeze itself starts.
			while (effect_Ice_Block.localScale.x < 1)
			{
				effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.1f, 0.1f, 0.1f);
				yield return new WaitForSeconds(0.1f);
			}
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			int ice = 0;
			while (ice < time)
			{
				speed = damage;
				// Setting immobile and is_Attacking every second keeps Attack and OnTriggerStay
				// from firing while the enemy is frozen.
				immobile = true;
				is_Moving = true;
				is_Attacking = true;
				yield return new WaitForSeconds(1);
				ice++;
			}
			// Shrinks and hides the ice block again so the next freeze starts growing from the
			// same size.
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
		if (effect.Contains("Electricity") && !enemy_Type.Contains("Electricity"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Electricity");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			speed_Original = speed;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Electricity;
			GetComponent<AudioSource>().Play();
			int electricity = 0;
			while (electricity < time)
			{
				ui_Damage_Number_Position = transform.position;
				// Paralysis both deals damage each second and locks the enemy, combining the burn
				// and freeze patterns.
				TakeDamage(damage, effect);
				speed = damage;
				immobile = true;
				is_Moving = true;
				is_Attacking = true;
				yield return new WaitForSeconds(1);
				electricity++;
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
		// Unlike the earlier effects, this one applies whatever the enemy's type. A positive
		// damage value slows the enemy to that speed, and zero fully stops it. The else branch
		// belongs only to this check and clears is_Affected when no movement effect was requested.
		if (effect.Contains("Movement"))
		{
			ui_Damage_Status_Spawned = (GameObject)UnityEngine.Object.Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			if (damage > 0)
			{
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
			}
			else if (damage == 0)
			{
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
			}
			speed_Original = speed;
			int movement = 0;
			while (movement < time)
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
				movement++;
			}
			speed = (int)speed_Original;
			immobile = false;
			is_Jumping = false;
			is_Moving = false;
			is_Attacking = false;
			is_Affected = false;
		}
		else
		{
			is_Affected = false;
		}
	}

	/// <summary>
	/// Takes a damage string from a hazard. "Status|Fire|4|3" starts a Fire effect of 4 damage for
	/// 3 seconds, and "Fire|5" deals 5 Fire damage at once. A status string that arrives while an
	/// effect is running is dropped.
	/// </summary>
	public virtual void HazardDamage(string damage_Info)
	{
		ui_Damage_Number_Position = transform.position;
		if (damage_Info.Contains("Status") && !is_Affected)
		{
			// Each Remove cuts away everything up to and including the next "|", so the fields are
			// read in the order type, damage, time; the leading "Status" field is discarded.
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			string data_Type = damage_Info.Remove(damage_Info.IndexOf("|"));
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			int data_Damage = int.Parse(damage_Info.Remove(damage_Info.IndexOf("|")));
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			int data_Time = int.Parse(damage_Info);
			StartCoroutine_Auto(StatusEffect(data_Type, data_Damage, data_Time));
		}
		else if (!damage_Info.Contains("Status"))
		{
			// The part after the first "|" is parsed as the amount and the part before it is the
			// damage type.
			TakeDamage(int.Parse(damage_Info.Remove(0, damage_Info.IndexOf("|") + 1)), damage_Info.Remove(damage_Info.IndexOf("|")));
		}
	}
}
