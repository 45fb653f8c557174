/*
 * Drives a fire-typed, self-destructing enemy that chases the player and blows up when close or
 * when its health runs out. Start reads the shared player stats and scales health, damage and
 * experience by the parent's X scale and the game difficulty. Proximity in OnTriggerStay, contact
 * in the collision handlers and string messages passed to HazardDamage all feed TakeDamage,
 * StatusEffect or Attack. The status coroutines and the movement code share the flags is_Moving,
 * is_Jumping, immobile, is_Attacking and is_Affected, which also gate each other. Both explosion
 * paths hit nearby bodies, detach the explosion effect and destroy the parent object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Enemy_Explosive_Firecracker : MonoBehaviour
{

	private GameObject gameinfo_Scripts_Holder;
	
	private GameInfo_Player_Stats player_Stats;
	
	private GameInfo_Player_Dmg_Calc player_Dmg_Calc;
	
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	
	private Transform particle_System_Current;
	
	private Transform particle_System_Explosion;
	
	private GameObject camera_Main;
	
	private Animator animator;
	
	private GameObject effect_Destroyed;
	
	private Transform effect_Ice_Block;
	
	private GameObject enemy_Drop;
	
	private Transform ui_Canvas;
	
	private Slider ui_Health;
	
	private Text ui_Text_Info;
	
	private GameObject ui_Damage_Number;
	
	private GameObject ui_Damage_Number_Spawned;
	
	private Vector3 ui_Damage_Number_Position;
	
	private GameObject ui_Damage_Status;
	
	private GameObject ui_Damage_Status_Spawned;
	
	/// <summary>
	/// Reused buffer for the sphere overlap results in both explosion paths.
	/// </summary>
	private Collider[] collider_Array;
	
	public int health;
	
	public string enemy_Type;
	
	public int enemy_Damage;
	
	public int exp_Value;
	
	public int speed;
	
	/// <summary>
	/// Float copy of speed taken before a slow or freeze, written back as an int when the effect
	/// ends.
	/// </summary>
	private float speed_Original;
	
	public bool is_Attacking;
	
	/// <summary>
	/// Set once the proximity explosion starts, so it cannot fire twice before the parent is
	/// destroyed.
	/// </summary>
	private bool is_Exploding;
	
	private bool using_Status_Attack;
	
	public bool is_Taking_Damage;
	
	/// <summary>
	/// True while a status coroutine runs or the water contact cooldown is active; it blocks new
	/// statuses from collisions and HazardDamage.
	/// </summary>
	private bool is_Affected;
	
	private bool is_Moving;
	
	private bool is_Jumping;
	
	/// <summary>
	/// Guards the death sequence in Update so experience, drops and the explosion happen only once.
	/// </summary>
	private bool is_Destroying;
	
	/// <summary>
	/// Set by freezing, paralysis or zero-speed effects; blocks chasing in OnTriggerStay and
	/// attacks in Attack.
	/// </summary>
	private bool immobile;
	
	/// <summary>
	/// Holds "Player" while in contact and null after OnCollisionExit; the Continuous attack loop
	/// runs while it is non-null.
	/// </summary>
	private string collision_Last_Touched;
	
	private bool direction_Toggle;
	
	private AudioClip sound_Burning;
	
	private AudioClip sound_Poisoned;
	
	private AudioClip sound_Ice_Growing;
	
	private AudioClip sound_Ice_Shatter;
	
	private AudioClip sound_Electricity;
	
	private AudioSource sound_Movement;
	
	public virtual void Start()
	{
		ui_Damage_Number = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Number");
		ui_Damage_Status = (GameObject)Resources.Load("Prefabs/UI/Text_Damage_Status");
		sound_Burning = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Burning");
		sound_Poisoned = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Poisoned");
		sound_Ice_Growing = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Ice_Growing");
		sound_Ice_Shatter = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Ice_Break");
		sound_Electricity = (AudioClip)Resources.Load("Sounds/Status_Effects/Effect_Electricity");
		sound_Movement = transform.FindChild("Particle_System_Firecracker_Core").GetComponent<AudioSource>();
		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
		player_Dmg_Calc = (GameInfo_Player_Dmg_Calc)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Dmg_Calc)));
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks)));
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
		animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Health = (Slider)(transform.FindChild("UI_Canvas/Slider_Health_Bar").GetComponent(typeof(Slider)));
		ui_Text_Info = (Text)(transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Enemy_Info").GetComponent(typeof(Text)));
		effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
		particle_System_Explosion = transform.FindChild("Particle_System_Firecracker_Explosion");
		// Stats scale with size and difficulty, e.g. parent X scale 2 and difficulty 1.5 give
		// health (int)(25*3)=75, damage 45 and exp 30.
		health = (int)(25 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		enemy_Type = "Fire";
		enemy_Damage = (int)(15 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		exp_Value = (int)(10 * transform.parent.localScale.x * player_Stats.game_Difficulty);
		speed = 12;
		is_Attacking = false;
		is_Taking_Damage = false;
		is_Destroying = false;
		// The health bar's maximum is taken from the scaled starting health, so the slider reads
		// full at spawn.
		ui_Health.maxValue = health;
		// The info text holds a "DMG" placeholder that is replaced with the scaled damage once, so
		// the text must not have been changed before.
		ui_Text_Info.text = ui_Text_Info.text.Replace("DMG", enemy_Damage.ToString());
		ui_Text_Info.enabled = false;
	}
	
	/// <summary>
	/// Resets every behaviour flag so a re-enabled object starts idle. On the first enable this
	/// runs before Start, so the particle and ice references may still be null, hence the null
	/// checks.
	/// </summary>
	public virtual void OnEnable()
	{
		is_Attacking = false;
		is_Taking_Damage = false;
		is_Exploding = false;
		is_Affected = false;
		is_Moving = false;
		is_Jumping = false;
		immobile = false;
		if (particle_System_Current != null)
		{
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
		}
		if (effect_Ice_Block != null)
		{
			
			// Shrinks the ice block back to the starting size that the freeze growth loop in
			// StatusEffect expects.
			effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			effect_Ice_Block.gameObject.SetActive(false);
		}
	}
	
	public virtual void Update()
	{
		// Cancels the body's rotation so the health bar and info panel stay upright while the
		// enemy turns toward the player.
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		ui_Health.value = health;
		// Death is checked every frame rather than in TakeDamage, so any source that lowers
		// health, including status ticks, ends here.
		if (health <= 0 && !is_Destroying)
		{
			is_Destroying = true;
			player_Lvls_Perks.exp = player_Lvls_Perks.exp + exp_Value;
			gameinfo_Scripts_Holder.SendMessage("SpawnExpLvlGain", "+" + exp_Value.ToString() + " EXP", SendMessageOptions.DontRequireReceiver);
			// The blast radius is 3 times this object's X scale; with scale 1 it reaches 3 units.
			collider_Array = Physics.OverlapSphere(transform.position, 6 * transform.localScale.x / 2);
			for (int hit = 0; hit < collider_Array.Length; hit++)
			{
				collider_Array[hit].gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
				// Only non-trigger colliders with a Rigidbody are damaged and pushed; triggers
				// only get the fire particles.
				if (collider_Array[hit].GetComponent<Rigidbody>() && !collider_Array[hit].isTrigger)
				{
					// Sends "Fire|damage", the same "type|amount" form that HazardDamage below
					// parses.
					collider_Array[hit].gameObject.SendMessage("HazardDamage", enemy_Type + "|" + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
					collider_Array[hit].GetComponent<Rigidbody>().AddExplosionForce(12f, transform.position, 4f * transform.localScale.x / 2, 0f, ForceMode.Impulse);
					if (collider_Array[hit].gameObject.tag == "Player" && !player_Stats.is_Attacking)
					{
						using_Status_Attack = true;
						StartCoroutine(Attack("Single"));
					}
				}
			}
			camera_Main.SendMessage("CameraShake", 0.5f * transform.localScale.x);
			effect_Destroyed = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), transform.position, Quaternion.identity);
			effect_Destroyed.SendMessage("ParticleSystemLoop", enemy_Type, SendMessageOptions.DontRequireReceiver);
			// Rounding Random.Range(0,3) gives 1 for values from 0.5 to below 1.5, so a drop
			// happens about one time in three. Both inner branches spawn the same fire element, so
			// only this outer roll decides.
			if (Mathf.Round(UnityEngine.Random.Range(0f, 3f)) == 1)
			{
				if (Mathf.Round(UnityEngine.Random.Range(0f, 3f)) == 1)
				{
					enemy_Drop = (GameObject)Instantiate(Resources.Load("Prefabs/Elements/Element_Fire"), transform.position, Quaternion.identity);
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					enemy_Drop = (GameObject)Instantiate(Resources.Load("Prefabs/Elements/Element_Fire"), transform.position, Quaternion.identity);
					enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
				}
			}
			// Toggling the object off and on restarts the explosion particles even if they were
			// already active.
			particle_System_Explosion.gameObject.SetActive(false);
			particle_System_Explosion.gameObject.SetActive(true);
			particle_System_Explosion.GetComponent<ParticleSystem>().Play();
			particle_System_Explosion.GetComponent<AudioSource>().Play();
			// Detaching the explosion lets it play after the parent is destroyed on the next line;
			// it removes itself after 3 seconds.
			particle_System_Explosion.parent = null;
			Destroy(particle_System_Explosion.gameObject, 3);
			// The whole parent is destroyed, which means this component sits on a child of the
			// root enemy object.
			Destroy(transform.parent.gameObject);
		}
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		// is_Moving acts as a guard and is reset at the end, so one push is applied per trigger
		// callback. Jumping, frozen or paralysed states skip this block.
		if (other.tag == "Player" && !is_Moving && !is_Jumping && !immobile)
		{
			is_Moving = true;
			if (!sound_Movement.isPlaying)
			{
				sound_Movement.Play();
			}
			animator.SetBool("is_Moving", true);
			// The enemy chases while the player is more than 2 times its X scale away along X;
			// with scale 1 at x=10 it chases for player x<8 or x>12 and explodes between them.
			if (player_Stats.gameObject_Player.transform.position.x < transform.position.x - 2 * transform.localScale.x)
			{
				transform.LookAt(player_Stats.gameObject_Player.transform.position);
				// The force is applied along the enemy's own forward axis after LookAt, so speed
				// directly sets the chase push; slows in StatusEffect lower it.
				GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * speed, ForceMode.Force);
				is_Moving = false;
			}
			else if (player_Stats.gameObject_Player.transform.position.x > transform.position.x + 2 * transform.localScale.x)
			{
				transform.LookAt(player_Stats.gameObject_Player.transform.position);
				GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * speed, ForceMode.Force);
				is_Moving = false;
			}
			else if (!is_Exploding)
			{
				// Unlike death in Update, this explosion gives no experience and no drop.
				is_Exploding = true;
				collider_Array = Physics.OverlapSphere(transform.position, 6 * transform.localScale.x / 2);
				for (int hit = 0; hit < collider_Array.Length; hit++)
				{
					collider_Array[hit].gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
					if (collider_Array[hit].GetComponent<Rigidbody>() && !collider_Array[hit].isTrigger)
					{
						collider_Array[hit].gameObject.SendMessage("HazardDamage", enemy_Type + "|" + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
						collider_Array[hit].GetComponent<Rigidbody>().AddExplosionForce(12f, transform.position, 4f * transform.localScale.x / 2, 0f, ForceMode.Impulse);
					}
					// The player is damaged directly through DamageSolver as well as through
					// HazardDamage: a burn of a quarter of the damage (15 gives 3 by integer
					// division) for 3 seconds, then a direct hit.
					if (collider_Array[hit].tag == "Player" && !player_Stats.is_Attacking)
					{
						gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + (enemy_Damage / 4) + " Time 3", SendMessageOptions.DontRequireReceiver);
						gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
					}
				}
				camera_Main.SendMessage("CameraShake", 0.5f * transform.localScale.x);
				particle_System_Explosion.gameObject.SetActive(false);
				particle_System_Explosion.gameObject.SetActive(true);
				particle_System_Explosion.GetComponent<ParticleSystem>().Play();
				particle_System_Explosion.GetComponent<AudioSource>().Play();
				particle_System_Explosion.parent = null;
				Destroy(particle_System_Explosion.gameObject, 3);
				Destroy(transform.parent.gameObject);
			}
			is_Moving = false;
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			sound_Movement.Stop();
			animator.SetBool("is_Moving", false);
		}
	}
	
	/// <summary>
	/// Player contact both triggers a burn on the player and applies the player's current weapon
	/// status to this enemy, unless a status is already active.
	/// </summary>
	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			// The contact point is stored before TakeDamage may run, because TakeDamage places the
			// damage number at this position.
			ui_Damage_Number_Position = other.contacts[0].point;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = true;
				StartCoroutine(Attack("Single"));
			}
			if (!is_Affected)
			{
				StartCoroutine(StatusEffect(player_Stats.damage_Type, player_Stats.damage_Status_Amount, player_Stats.damage_Status_Time));
			}
		}
		// Touching anything other than the player or a projectile counts as landing and clears
		// is_Jumping.
		if (other.gameObject.tag != "Player" && other.gameObject.tag != "Projectile_Player" && !((other.gameObject).name.Contains("Projectile")))
		{
			is_Jumping = false;
		}
	}
	
	/// <summary>
	/// Unity runs this collision message as a coroutine, which lets the water cooldown wait inside
	/// it.
	/// </summary>
	public virtual IEnumerator OnCollisionStay(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			collision_Last_Touched = other.gameObject.tag;
			if (!player_Stats.is_Attacking)
			{
				using_Status_Attack = true;
				StartCoroutine(Attack("Single"));
			}
			// Water contact deals a fifth of the player's damage, which TakeDamage then doubles;
			// 50 damage becomes 10 and removes 20 health. is_Affected then blocks repeats for 1
			// second.
			if (player_Stats.damage_Type.Contains("Water") && !is_Affected)
			{
				ui_Damage_Number_Position = other.contacts[0].point;
				TakeDamage(player_Stats.damage_Amount / 5, player_Stats.damage_Type);
				is_Affected = true;
				yield return new WaitForSeconds(1f);
				is_Affected = false;
			}
		}
	}
	
	public virtual void OnCollisionExit(Collision other)
	{
		collision_Last_Touched = null;
	}
	
	/// <summary>
	/// is_Attacking is held for the attack's duration so repeated collision callbacks do not stack
	/// attacks; frozen or paralysed enemies cannot attack.
	/// </summary>
	public virtual IEnumerator Attack(string attack_Type)
	{
		if (!is_Attacking && !immobile)
		{
			if (attack_Type == "Single")
			{
				is_Attacking = true;
				// The Single attack only applies a burn status to the player (a quarter of the
				// damage for 3 seconds), then waits 0.5 seconds before allowing the next one.
				gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + (enemy_Damage / 4) + " Time 3", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(0.5f);
			}
			else if (attack_Type == "Continuous")
			{
				is_Attacking = true;
				// Continuous attacks repeat every half second until OnCollisionExit clears
				// collision_Last_Touched. The full-damage burn is added only while the player is
				// not already affected.
				while (collision_Last_Touched != null)
				{
					if (!player_Dmg_Calc.is_Affected && using_Status_Attack == true)
					{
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
	/// The caller must set ui_Damage_Number_Position first; the spawned number is parented to this
	/// enemy's canvas.
	/// </summary>
	public virtual void TakeDamage(int damage_Amount, string damage_Type)
	{
		ui_Damage_Number_Spawned = (GameObject)Instantiate(ui_Damage_Number, transform.position, Quaternion.identity);
		ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
		ui_Damage_Number_Spawned.transform.position = ui_Damage_Number_Position;
		// Types are checked in order, so a type containing both "Water" and "Fire" is doubled.
		// Weak types are halved by integer division, e.g. 7 Ice removes 3 health.
		if (damage_Type.Contains("Water") || damage_Type.Contains("Rock"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount * 2).ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount * 2;
		}
		else if (damage_Type.Contains("Fire"))
		{
			ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString(), SendMessageOptions.DontRequireReceiver);
			health -= damage_Amount;
		}
		else if (damage_Type.Contains("Plant") || damage_Type.Contains("Ice") || damage_Type.Contains("Air"))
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
	/// Each effect keyword is tested in turn, so one string naming several effects runs them one
	/// after another. Fire never runs here because enemy_Type is "Fire". Each branch clears
	/// is_Affected when it finishes.
	/// </summary>
	public virtual IEnumerator StatusEffect(string effect, int damage, int time)
	{
		is_Affected = true;
		if (effect.Contains("Fire") && !enemy_Type.Contains("Fire"))
		{
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Burned", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Fire");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Burning;
			GetComponent<AudioSource>().Play();
			// Deals damage once per second for time seconds; 4 damage for 3 seconds removes 12
			// health, with the type multiplier in TakeDamage.
			for (int burn = 0; burn < time; burn++)
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1f);
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			is_Affected = false;
		}
		if (effect.Contains("Poison") && !enemy_Type.Contains("Poison"))
		{
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Poisoned", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Poison");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Poisoned;
			GetComponent<AudioSource>().Play();
			for (int poison = 0; poison < time; poison++)
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				yield return new WaitForSeconds(1f);
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Stop();
			is_Affected = false;
		}
		if (effect.Contains("Sticky") && !enemy_Type.Contains("Sticky"))
		{
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Sticky");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			// While sticky, speed becomes the given damage value, so damage here means the slowed
			// speed and not health loss.
			speed_Original = speed;
			for (int sticky = 0; sticky < time; sticky++)
			{
				speed = damage;
				yield return new WaitForSeconds(1f);
			}
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			speed = (int)speed_Original;
			is_Moving = false;
			is_Jumping = false;
			is_Affected = false;
		}
		if (effect.Contains("Ice") && !enemy_Type.Contains("Ice"))
		{
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Frozen", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Ice");
			speed_Original = speed;
			effect_Ice_Block.gameObject.SetActive(true);
			GetComponent<AudioSource>().clip = sound_Ice_Growing;
			GetComponent<AudioSource>().Play();
			// The ice block grows by 0.1 every 0.1 seconds from the 0.1 size set in OnEnable,
			// taking about a second before the freeze starts.
			while (effect_Ice_Block.localScale.x < 1)
			{
				effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.1f, 0.1f, 0.1f);
				yield return new WaitForSeconds(0.1f);
			}
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			for (int ice = 0; ice < time; ice++)
			{
				speed = damage;
				// Setting immobile, is_Moving and is_Attacking each tick blocks both OnTriggerStay
				// and Attack for the whole freeze.
				immobile = true;
				is_Moving = true;
				is_Attacking = true;
				yield return new WaitForSeconds(1f);
			}
			// The block is reset to its 0.1 starting size so the next freeze grows from the same
			// point.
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
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
			particle_System_Current = transform.FindChild("Particle_System_Enemy_Status_Electricity");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			speed_Original = speed;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = sound_Electricity;
			GetComponent<AudioSource>().Play();
			// Paralysis combines per-second damage with the same movement and attack lock used by
			// the freeze.
			for (int electricity = 0; electricity < time; electricity++)
			{
				ui_Damage_Number_Position = transform.position;
				TakeDamage(damage, effect);
				speed = damage;
				immobile = true;
				is_Moving = true;
				is_Attacking = true;
				yield return new WaitForSeconds(1f);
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
			ui_Damage_Status_Spawned = (GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity);
			ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
			ui_Damage_Status_Spawned.transform.position = transform.position;
			// Positive values slow the enemy to that speed, zero paralyses it, and a negative
			// value changes speed without a status label.
			if (damage > 0)
			{
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
			}
			else if (damage == 0)
			{
				ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
			}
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
				yield return new WaitForSeconds(1f);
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
	/// Accepts "Type|amount" for direct damage, e.g. "Water|20" gives TakeDamage(20, "Water") and a
	/// 40 health loss. Status messages need "Status|effect|damage|time" and are dropped while a
	/// status is active.
	/// </summary>
	public virtual void HazardDamage(string damage_Info)
	{
		ui_Damage_Number_Position = transform.position;
		if (damage_Info.Contains("Status") && !is_Affected)
		{
			// Each Remove strips the text up to and including the next "|"; "Status|Ice|0|3"
			// yields effect "Ice", damage 0 and time 3.
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			string effect = damage_Info.Remove(damage_Info.IndexOf("|"));
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			int damage = System.Int32.Parse(damage_Info.Remove(damage_Info.IndexOf("|")));
			damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
			int time = System.Int32.Parse(damage_Info);
			StartCoroutine(StatusEffect(effect, damage, time));
		}
		else if (!damage_Info.Contains("Status"))
		{
			TakeDamage(System.Int32.Parse(damage_Info.Remove(0, damage_Info.IndexOf("|") + 1)), damage_Info.Remove(damage_Info.IndexOf("|")));
		}
	}
	
}
