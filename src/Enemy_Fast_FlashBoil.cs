using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Water-type enemy that lunges at the Player when in trigger range, deals contact damage, and
/// takes modified damage and status effects from the Player. Dies when health reaches zero and
/// removes its parent object.
/// </summary>
public class Enemy_Fast_FlashBoil : MonoBehaviour
{
    private GameObject gameinfo_Scripts_Holder;
    private GameInfo_Player_Stats player_Stats;
    private GameInfo_Player_Dmg_Calc player_Dmg_Calc;
    private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
    private Transform particle_System_Current;
    private GameObject effect_Destroyed;
    private Transform effect_Ice_Block;
    private GameObject enemy_Drop;
    private Transform collider_Attack;
    private Transform ui_Canvas;
    private Slider ui_Health;
    private Text ui_Text_Info;
    private GameObject ui_Damage_Number;
    private GameObject ui_Damage_Number_Spawned;
    private Vector3 ui_Damage_Number_Position;
    private GameObject ui_Damage_Status;
    private GameObject ui_Damage_Status_Spawned;
    public int health;
    public string enemy_Type;
    public int enemy_Damage;
    public int exp_Value;
    public int speed;
    private float speed_Original;
    public bool is_Attacking;
    private bool using_Status_Attack;
    public bool is_Taking_Damage;
    private bool is_Affected;
    private bool is_Moving;
    private bool warp_Cooldown;
    private bool is_Jumping;
    private bool is_Destroying;
    private bool immobile;
    private string collision_Last_Touched;
    private AudioClip sound_Attack;
    private AudioClip sound_Burning;
    private AudioClip sound_Poisoned;
    private AudioClip sound_Ice_Growing;
    private AudioClip sound_Ice_Shatter;
    private AudioClip sound_Electricity;
    
    //Sets up most of this script's variables and functions. Mostly to do with getting data from the GameInfo variables.
    public virtual void Start()
    {
        //Loading Prefab's that will be Instantiated later.
        this.ui_Damage_Number = Resources.Load("Prefabs/UI/Text_Damage_Number") as GameObject;
        this.ui_Damage_Status = Resources.Load("Prefabs/UI/Text_Damage_Status") as GameObject;
        //Loading Sound Effects.
        this.sound_Attack = this.GetComponent<AudioSource>().clip;
        this.sound_Burning = Resources.Load("Sounds/Status_Effects/Effect_Burning") as AudioClip;
        this.sound_Poisoned = Resources.Load("Sounds/Status_Effects/Effect_Poisoned") as AudioClip;
        this.sound_Ice_Growing = Resources.Load("Sounds/Status_Effects/Effect_Ice_Growing") as AudioClip;
        this.sound_Ice_Shatter = Resources.Load("Sounds/Status_Effects/Effect_Ice_Break") as AudioClip;
        this.sound_Electricity = Resources.Load("Sounds/Status_Effects/Effect_Electricity") as AudioClip;
        //Getting the GameInfo variables.
        this.gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
        this.player_Stats = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
        this.player_Dmg_Calc = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Dmg_Calc)) as GameInfo_Player_Dmg_Calc;
        this.player_Lvls_Perks = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Lvls_Perks)) as GameInfo_Player_Lvls_Perks;
        //Getting some "scene-based" variables.
        this.ui_Canvas = base.transform.FindChild("UI_Canvas");
        this.ui_Health = base.transform.FindChild("UI_Canvas/Slider_Health_Bar").GetComponent(typeof(Slider)) as Slider;
        this.ui_Text_Info = base.transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Enemy_Info").GetComponent(typeof(Text)) as Text;
        //Getting child GameObjects.
        this.effect_Ice_Block = base.transform.FindChild("Effect_Ice_Block");
        this.collider_Attack = base.transform.FindChild("Collider_Steam_Attack");
        //Setting this enemy's stats based on the spawner's size (larger spawner means stronger enemy), and the current difficulty in GameInfo.
        health = (int)(25 * base.transform.parent.localScale.x * player_Stats.game_Difficulty);
        enemy_Type = "Water";
        // The stats scale with the parent's x scale and the difficulty, and the cast truncates.
        // With scale 2 and difficulty 1.5, health is (int)75 = 75, damage (int)6 = 6, and exp
        // (int)30 = 30.
        enemy_Damage = (int)(2 * base.transform.parent.localScale.x * player_Stats.game_Difficulty);
        exp_Value = (int)(10 * base.transform.parent.localScale.x * player_Stats.game_Difficulty);
        speed = 30; //This value controls how strong this enemy propels itself towards the Player.
        is_Attacking = false;
        is_Taking_Damage = false;
        is_Destroying = false;
        //Setting the this enemy's health bar and enemy type label on its UI.
        ui_Health.maxValue = health;
        // Replaces the "DMG" placeholder in the label once. Start runs only once per component, so
        // re-enabling from the pool does not repeat this.
        ui_Text_Info.text = ui_Text_Info.text.Replace("DMG", enemy_Damage.ToString());
        ui_Text_Info.enabled = false;
    }

    //Ensures that all variables are reset when this Prefab is spawned again (because it was taken off the pool).
    public virtual void OnEnable()
    {
        // On the first enable this runs before Start, so the object references below can still be
        // null. The null checks prevent a NullReferenceException. particle_System_Current is only
        // set once a status effect has run.
        is_Attacking = false;
        is_Taking_Damage = false;
        is_Affected = false;
        is_Moving = false;
        warp_Cooldown = false;
        is_Jumping = false;
        immobile = false;
        //Begin - This enemy's unique variables in regards to its Status Attacks.
            if (collider_Attack != null)
                collider_Attack.gameObject.SetActive(false);
            if (particle_System_Current != null)
                particle_System_Current.GetComponent<ParticleSystem>().Stop();
            if (effect_Ice_Block != null)
            {
                // The ice block must go back to 0.1, because the growth loop in StatusEffect grows
                // from whatever scale it finds until x reaches 1.
                effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect_Ice_Block.gameObject.SetActive(false);
            }
        //End - This enemy's unique variables in regards to its Status Attacks.
    }

    //Main enemy System, runs every Frame.
    public virtual void Update()
    {
        //Making sure this enemy's UI is always facing the Player.
        ui_Canvas.localRotation = Quaternion.Inverse(this.transform.rotation);
        //Adjusting the displayed health bar to reflect current health.
        ui_Health.value = health;
        //When this enemy is killed (by player Attacks, Status Damage, or Natural Causes)...
        if (health <= 0 && is_Destroying == false)
        {
            // Set before granting the reward, so exp and the drop are handed out only once while
            // the destroy is pending.
            is_Destroying = true;
            //Providing Player with Exp.
            player_Lvls_Perks.exp = player_Lvls_Perks.exp + exp_Value;
            gameinfo_Scripts_Holder.SendMessage("SpawnExpLvlGain", "+" + exp_Value.ToString() + " EXP", SendMessageOptions.DontRequireReceiver);
            //Have an Effect Spawn.
            effect_Destroyed = Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), this.transform.position, Quaternion.identity) as GameObject;
            effect_Destroyed.SendMessage("ParticleSystemLoop", enemy_Type, SendMessageOptions.DontRequireReceiver);
            //Spawning a Sprite_Element drop.
            if (Mathf.Round(Random.Range(0f, 3f)) == 1)
            {
                // Mathf.Round(Random.Range(0f, 3f)) is 1 only for rolls of about 0.5 to 1.5,
                // roughly a one-in-three chance. So about 1/3 of kills drop something: Water about
                // 1/9 overall, Fire about 2/9.
                if (Mathf.Round(Random.Range(0f, 3f)) == 1)
                {
                    enemy_Drop = Instantiate(Resources.Load("Prefabs/Elements/Element_Water"), this.transform.position, Quaternion.identity) as GameObject;
                    enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    enemy_Drop = Instantiate(Resources.Load("Prefabs/Elements/Element_Fire"), this.transform.position, Quaternion.identity) as GameObject;
                    enemy_Drop.SendMessage("GenerateStats", SendMessageOptions.DontRequireReceiver);
                }
            }
            //Removing the Prefab.
            Object.Destroy(this.transform.parent.gameObject);
        }
    }
    
    //This is the code the Flashboil runs when the Player is within its trigger range.
    public virtual void OnTriggerStay( Collider other )
    {
        //Checking if the object its nearby is the Player, and it's not currently moving.
        if (other.tag == "Player" && is_Moving == false && warp_Cooldown == false && immobile == false)
        {
            is_Moving = true;
            //Aiming and Propelling this enemy towards the player.
            this.transform.LookAt(player_Stats.gameObject_Player.transform);
            // Random.Range with ints excludes the maximum, so speed 30 gives 15 to 29.
            // VelocityChange ignores mass. If a status effect has set speed to 0 or 1, the range
            // collapses to 0 and the lunge has no force.
            this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Random.Range(speed/2, speed), ForceMode.VelocityChange);
            this.gameObject.transform.FindChild("Particle_System_FlashBoil_Steam").GetComponent<ParticleSystem>().Play();
            // The attack collider stays on until a Single attack finishes its one-second wait, or
            // until the object is enabled again.
            collider_Attack.gameObject.SetActive(true);
            //Cooldown on how soon the enemy will be able to warp again.
            is_Moving = false;
            StartCoroutine(WarpCooldown());
            //Sfx
            if (is_Affected == false)
                this.GetComponent<AudioSource>().clip = sound_Attack;
            this.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
            this.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Lets the enemy lunge again only after 1 to 2 seconds. The float range includes both ends.
    /// </summary>
    public virtual IEnumerator WarpCooldown()
    {
        warp_Cooldown = true;
        yield return new WaitForSeconds(Random.Range(1.0f, 2.0f));
        warp_Cooldown = false;
    }

    //When this enemy and the Player's collider's collide
    public virtual void OnCollisionEnter( Collision other )
    {
        //Checking which object collided.
        if (other.gameObject.tag == "Player")
        {
            //Making sure the UI_Damage_Number spawns at the Collision's coordinates.
            ui_Damage_Number_Position = other.contacts[0].point;
            //Melee Attack.
            if (player_Stats.is_Attacking == false)
            {
                // Only the first contact flags a status attack. OnCollisionStay clears the flag,
                // so later contact ticks send plain damage only.
                using_Status_Attack = true;
                // Attack runs before StatusEffect starts, so the Player's damage message is sent
                // before this enemy's status begins.
                StartCoroutine(Attack("Single"));
            }
            //Status Attack.
            if (is_Affected == false)
                StartCoroutine(StatusEffect(player_Stats.damage_Type, player_Stats.damage_Status_Amount, player_Stats.damage_Status_Time));
        }
    }
    //Collision is still Ongoing.
    public virtual void OnCollisionStay( Collision other )
    {
        if (other.gameObject.tag == "Player")
        {
            //Tracks what the Player is currently touching.
            collision_Last_Touched = other.gameObject.tag;
            //If the Player is still touching this enemy, then continuously Damage it.
            if (player_Stats.is_Attacking == false)
            {
                using_Status_Attack = false;
                // This is called every physics step while touching. Extra coroutines end at once
                // because is_Attacking stays true during the one-second wait.
                StartCoroutine(Attack("Single"));
            }
        }
    }
    //Collision stopped.
    public virtual void OnCollisionExit( Collision other )
    {
        // Any exit clears this, which ends the Continuous damage loop at its next check.
        collision_Last_Touched = null;
    }

    //The Attack Code this enemy mostly uses. Type is for both Single Attacks or Continuous Attacks.
    public virtual IEnumerator Attack( string attack_Type )
    {
        //Making sure this enemy is Available to Attack.
        if (is_Attacking == false && immobile == false)
        {
            if (is_Affected == false)
                this.GetComponent<AudioSource>().clip = sound_Attack;
            this.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
            this.GetComponent<AudioSource>().Play();
            if (attack_Type == "Single")
            {
                is_Attacking = true;
                //Sending Enemy's Damage to the Player. Avoids sending a Status Attack if the Player is in game_Attack_Solver_Cooldown (set in the GameInfo code).
                if (player_Dmg_Calc.is_Affected == false && using_Status_Attack == true)
                    gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3", SendMessageOptions.DontRequireReceiver);
                // With enemy_Damage 6, the messages read "Status Water 6 Time 3" and "Water | 6".
                gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
                //Animation Time.
                yield return new WaitForSeconds(1);
                collider_Attack.gameObject.SetActive(false);
            }
            else
            if (attack_Type == "Continuous")
            {
                is_Attacking = true;
                //Damaging the Player every 0.5 seconds, until the Player stops touching this enemy.
                while (collision_Last_Touched != null)
                {
                    if (player_Dmg_Calc.is_Affected == false && using_Status_Attack == true)
                        gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Status " + enemy_Type + " " + enemy_Damage + " Time 3", SendMessageOptions.DontRequireReceiver);
                    gameinfo_Scripts_Holder.SendMessage("DamageSolver", enemy_Type + " | " + enemy_Damage.ToString(), SendMessageOptions.DontRequireReceiver);
                    yield return new WaitForSeconds(0.5f);
                }
            }
            // Reached only after the wait or the loop has finished, so is_Attacking covers the
            // whole attack.
            is_Attacking = false;
        }
    }

    //Spawns a Damage Number on top of this enemy when it takes damage.
    public virtual void TakeDamage( int damage_Amount, string damage_Type )
    {
        //Spawning the UI Prefab.
        ui_Damage_Number_Spawned = Instantiate(ui_Damage_Number, this.transform.position, Quaternion.identity) as GameObject;
        // The world position is set after parenting, so the number keeps the stored contact point
        // rather than the enemy's pivot.
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
        //Setting UI Prefab to the Position, which was previously determined by where the Player touched the enemy.
        ui_Damage_Number_Spawned.transform.position = ui_Damage_Number_Position;
        //Analyzing the type of damage being sent to this enemy.
        if (damage_Type.Contains("Plant") || damage_Type.Contains("Ice") || damage_Type.Contains("Electricity"))
        {
            // The first matching branch wins, so a type naming both "Ice" and "Fire" is doubled. A
            // 5 from Plant, Ice or Electricity becomes 10.
            ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount*2).ToString(), SendMessageOptions.DontRequireReceiver);
            health = health - (damage_Amount*2);
        }
        else
        if (damage_Type.Contains("Water"))
        {
            ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString(), SendMessageOptions.DontRequireReceiver);
            health = health - damage_Amount;
        }
        else
        if (damage_Type.Contains("Fire") || damage_Type.Contains("Sticky") || damage_Type.Contains("Poison"))
        {
            // Integer division rounds down, so 5 becomes 2 and 1 becomes 0, meaning no damage.
            ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + (damage_Amount/2).ToString(), SendMessageOptions.DontRequireReceiver);
            health = health - (damage_Amount/2);
        }
        else
        {
            ui_Damage_Number_Spawned.SendMessage("GetDamageStats", damage_Type + " | " + damage_Amount.ToString(), SendMessageOptions.DontRequireReceiver);
            health = health - damage_Amount;
        }
    }

    //Handles the pros, cons, and effect duration of continuous damage Status Attacks.
    public virtual IEnumerator StatusEffect( string effect, int damage, int time )
    {
        // is_Affected blocks new status effects from collisions and hazards until the matching
        // block below clears it. Effects are skipped when enemy_Type contains the same keyword. An
        // effect string matching several keywords runs those blocks one after another.
        is_Affected = true;
        //If the inflicted Status Attack is Poison, the enemy is not Poison type, then perform the follwing:
        if (effect.Contains("Poison") && enemy_Type.Contains("Poison") == false)
        {
            //Spawn the Effect Number
            ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, this.transform.position, Quaternion.identity) as GameObject;
            ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
            ui_Damage_Status_Spawned.transform.position = this.transform.position;
            ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Poisoned", SendMessageOptions.DontRequireReceiver);
            //Finding and activating the particle system for this type of Status effect.
            particle_System_Current = this.transform.FindChild("Particle_System_Enemy_Status_Poison");
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            //Sfx
            this.GetComponent<AudioSource>().loop = true;
            this.GetComponent<AudioSource>().clip = sound_Poisoned;
            this.GetComponent<AudioSource>().Play();
            //Loop for the Status Effect's Duration.
            for (int poison=0; poison<time; poison++)
            {
                // There is no contact point for ticks, so the number appears at the enemy. With
                // damage 4 and time 3, Poison is halved to 2 per second, 6 in total.
                ui_Damage_Number_Position = this.transform.position;
                TakeDamage(damage, effect);
                yield return new WaitForSeconds(1);
            }
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            //Sfx
            this.GetComponent<AudioSource>().loop = false;
            this.GetComponent<AudioSource>().Stop();
            is_Affected = false;
        }
        //Basically copy paste what's above this, but for the other Status types. Adjusted with their respective pros, cons, and effect duration.
        if (effect.Contains("Sticky") && enemy_Type.Contains("Sticky") == false)
        {
            ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, this.transform.position, Quaternion.identity) as GameObject;
            ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
            ui_Damage_Status_Spawned.transform.position = this.transform.position;
            ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
            particle_System_Current = this.transform.FindChild("Particle_System_Enemy_Status_Sticky");
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            // Stored as float and cast back to int on restore. While the effect lasts, the status
            // damage value is used as the speed.
            speed_Original = this.speed;
            for (int sticky=0; sticky<time; sticky++)
            {
                speed = damage;
                yield return new WaitForSeconds(1);
            }
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            speed = (int)speed_Original;
            is_Moving = false;
            is_Jumping = false;
            is_Affected = false;
        }
        if (effect.Contains("Ice") && enemy_Type.Contains("Ice") == false)
        {
            ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, this.transform.position, Quaternion.identity) as GameObject;
            ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
            ui_Damage_Status_Spawned.transform.position = this.transform.position;
            ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Frozen", SendMessageOptions.DontRequireReceiver);
            particle_System_Current = this.transform.FindChild("Particle_System_Enemy_Status_Ice");
            speed_Original = speed;
            //This time, it also spawns an Ice Block around the enemy, and disables it when the time runs out.
            effect_Ice_Block.gameObject.SetActive(true);
            //Sfx
            this.GetComponent<AudioSource>().clip = sound_Ice_Growing;
            this.GetComponent<AudioSource>().Play();
            // Grows by 0.1 every 0.1 seconds, taking about a second from 0.1 before the freeze
            // timer starts.
            while (effect_Ice_Block.localScale.x < 1)
            {
                effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.1f, 0.1f, 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            // Ice deals no damage. Setting immobile, is_Moving and is_Attacking stops lunging and
            // attacking for time seconds.
            for (int ice=0; ice<time; ice++)
            {
                speed = damage;
                is_Moving = true;
                immobile = true;
                is_Attacking = true;
                yield return new WaitForSeconds(1);
            }
            //Ice Block Disabled. Everything else falls in line with the rest of the Status types in this script.
            effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            effect_Ice_Block.gameObject.SetActive(false);
            //Sfx
            this.GetComponent<AudioSource>().clip = sound_Ice_Shatter;
            this.GetComponent<AudioSource>().Play();
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            speed = (int)speed_Original;
            immobile = false;
            is_Jumping = false;
            is_Moving = false;
            // Cleared so the enemy can lunge right after thawing, even if a cooldown was still
            // running.
            warp_Cooldown = false;
            is_Attacking = false;
            is_Affected = false;
        }
        if (effect.Contains("Electricity") && enemy_Type.Contains("Electricity") == false)
        {
            ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, this.transform.position, Quaternion.identity) as GameObject;
            ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
            ui_Damage_Status_Spawned.transform.position = this.transform.position;
            ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
            particle_System_Current = this.transform.FindChild("Particle_System_Enemy_Status_Electricity");
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            speed_Original = speed;
            //Sfx
            this.GetComponent<AudioSource>().loop = true;
            this.GetComponent<AudioSource>().clip = sound_Electricity;
            this.GetComponent<AudioSource>().Play();
            // Each tick goes through TakeDamage, which doubles Electricity. Damage 3 over time 3
            // deals 18.
            for (int electricity=0; electricity<time; electricity++)
            {
                ui_Damage_Number_Position = this.transform.position;
                TakeDamage(damage, effect);
                speed = damage;
                immobile = true;
                is_Moving = true;
                is_Attacking = true;
                yield return new WaitForSeconds(1);
            }
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            //Sfx
            this.GetComponent<AudioSource>().loop = false;
            this.GetComponent<AudioSource>().Stop();
            speed = (int)speed_Original;
            immobile = false;
            is_Jumping = false;
            is_Moving = false;
            warp_Cooldown = false;
            is_Attacking = false;
            is_Affected = false;
        }
        //Unlike the other types, the Movement Robot Attack does not inflict damage over time. instead, it slows or paralyzes.
        if (effect.Contains("Movement"))
        {
            ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, this.transform.position, Quaternion.identity) as GameObject;
            ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
            ui_Damage_Status_Spawned.transform.position = this.transform.position;
            //Depending on what the damage amount will be, show the UI to show whether this enemy will be slowed or paralyzed.
            if (damage > 0)
                ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Slowed", SendMessageOptions.DontRequireReceiver);
            else
            if (damage == 0)
                ui_Damage_Status_Spawned.SendMessage("GetDamageStats", "Paralyzed", SendMessageOptions.DontRequireReceiver);
            speed_Original = speed;
            for (int movement=0; movement<time; movement++)
            {
                speed = damage;
                // For Movement the damage value is the speed to use. 0 paralyzes and a positive
                // value only slows. A negative value shows no label but is still applied as speed.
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
            warp_Cooldown = false;
            is_Attacking = false;
            is_Affected = false;
        }
        else
            is_Affected = false;
    }

    //Deals damage to this enemy if the Player steps on electricity or hot carbon tiles.
    public virtual void HazardDamage( string damage_Info )
    {
        ui_Damage_Number_Position = this.transform.position;
        // While another effect is active, a status message is dropped entirely, with no damage
        // applied.
        if (damage_Info.Contains("Status") && is_Affected == false)
        {
            // The expected form is "<anything>|<effect>|<damage>|<time>". For example
            // "Status|Electricity|3|4" gives the effect "Electricity", damage 3 and time 4. A
            // missing "|" makes Remove throw, and a non-numeric field makes int.Parse throw.
            damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
            string effect = damage_Info.Remove(damage_Info.IndexOf("|"));
            damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
            int damage = int.Parse(damage_Info.Remove(damage_Info.IndexOf("|")));
            damage_Info = damage_Info.Remove(0, damage_Info.IndexOf("|") + 1);
            int time = int.Parse(damage_Info);
            StartCoroutine(StatusEffect(effect, damage, time));
        }
        else
        if (damage_Info.Contains("Status") == false)
        {
            // The expected form is "<effect>|<damage>". For example "Fire|5" gives the effect
            // "Fire" and damage 5, which TakeDamage then halves to 2.
            int damage = int.Parse(damage_Info.Remove(0, damage_Info.IndexOf("|") + 1));
            string effect = damage_Info.Remove(damage_Info.IndexOf("|"));
            TakeDamage(damage, effect);
        }
    }
}
