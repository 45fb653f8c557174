/*
 * Runs a fire player form that hops left and right, jumps from a UI button and burns everything
 * near it for as long as a touch is held. Start binds scene objects and writes this form's values
 * into the shared GameInfo_Player_Stats, which the other methods keep reading and writing. Update
 * turns touches into the Attack coroutine and handles the jump button. FixedUpdate applies hops
 * and the combo swap. Attack ends its own loop when Update clears is_Attacking, and
 * OnCollisionEnter clears jump_Toggle so the next hop can start. StatusParticles, GetUIDamageInfo
 * and GetUIStatusInfo take string messages and show status effects and floating damage text.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable()]
public class Form_Fire_Engulf : MonoBehaviour
{
    private GameInfo_Elements_Combos player_Elements_Combos;
    private GameInfo_Player_Stats player_Stats;
    /// <summary>
    /// Holds the particle system played most recently, either the fire aura or a status effect, so
    /// that OnEnable can stop it.
    /// </summary>
    private Transform particle_System_Current;
    private Transform effect_Ice_Block;
    private Animator animator;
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
    /// 0 while facing the starting direction (right) and 1 after the body has turned 180 degrees to
    /// face left.
    /// </summary>
    private int direction_Toggle;
    /// <summary>
    /// Lets only one Attack coroutine run the damage loop; a later call still plays the particles
    /// and sound but skips the loop.
    /// </summary>
    private bool is_Attacking_Local;
    private Collider[] collider_Array;
    /// <summary>
    /// True for 0.5 s after each hop, set and cleared by Cooldown.
    /// </summary>
    private bool cooldown_Jump;
    /// <summary>
    /// Marks an attack started by the second finger, so Update ends it when that finger lifts
    /// instead of waiting for every touch to end.
    /// </summary>
    private bool using_Touch_2;
    /// <summary>
    /// Public, and Start does not assign it, so it has to be set on the component before Attack
    /// runs.
    /// </summary>
    public AudioSource sound_Attack_Fire;
    
    public virtual void Start()
    {
        // These prefabs are only templates; GetUIDamageInfo and GetUIStatusInfo instantiate copies
        // of them.
        ui_Damage_Number = ((GameObject)Resources.Load("Prefabs/UI/Text_Damage_Number"));
        ui_Damage_Status = ((GameObject)Resources.Load("Prefabs/UI/Text_Damage_Status"));
        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Canvas = transform.FindChild("UI_Canvas");
        ui_Text_Info = ((Text)transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(Text)));
        effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
        animator = ((Animator)transform.FindChild("Form_Engulf_Body").GetComponent(typeof(Animator)));
        player_Elements_Combos = ((GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos)));
        player_Stats = ((GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
        // Registers this object as the current player, then overwrites the shared stats with this
        // form's values; damage_Type and the damage numbers are later joined into HazardDamage
        // message strings.
        player_Stats.gameObject_Player = gameObject;
        player_Stats.is_Attacking = false;
        player_Stats.disable_Regen = false;
        player_Stats.damage_Amount = 10;
        player_Stats.damage_Type = "Fire Normal";
        player_Stats.damage_Status_Amount = 5;
        player_Stats.damage_Status_Time = 5;
        player_Stats.speed = 6;
        player_Stats.jump_Toggle = false;
        direction_Toggle = 0;
        is_Attacking_Local = false;
        // Passes the form's description to the player UI, then hides the local copy.
        player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
        ui_Text_Info.enabled = false;
    }
    
    public virtual void OnEnable()
    {
        // On the first enable OnEnable runs before Start, so player_Stats is still null and the
        // reset is skipped; on later enables it clears flags left set from an interrupted attack,
        // jump or freeze.
        if (player_Stats != null)
        {
            player_Stats.is_Attacking = false;
            player_Stats.disable_Regen = false;
            is_Attacking_Local = false;
            player_Stats.jump_Toggle = false;
            cooldown_Jump = false;
            player_Stats.immobile = false;
            player_Stats.is_Healing = false;
            player_Stats.is_Regen = false;
            if (particle_System_Current != null)
            {
                particle_System_Current.GetComponent<ParticleSystem>().Stop();
            }
            if (effect_Ice_Block != null)
            {
                // Shrinks the ice block back to the scale that StatusParticles grows it from.
                effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect_Ice_Block.gameObject.SetActive(false);
            }
        }
    }
    
    bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

    public virtual void Update()
    {
        if (Input.GetButtonDown("Action")) action_Pressed = true;
        // Counter-rotates the canvas so its text stays readable after the body turns 180 degrees.
        ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
        if (!player_Stats.immobile)
        {
            // A new attack needs a touch that is not already attacking; finger 0 is tried first
            // and is ignored while it is over a UI element.
            if (((Input.touchCount > 0) && !player_Stats.is_Attacking) && !player_Stats.immobile)
            {
                {
                    bool attack_Started = false;
                    if (((Input.GetTouch(0).phase == TouchPhase.Began) && !player_Stats.using_UI))
                    {
                        {
                            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                            {
                                {
                                    player_Stats.is_Attacking = true;
                                    StartCoroutine_Auto(Attack());
                                    attack_Started = true;
                                }
                            }
                        }
                    }
                    // Finger 1 is checked only when finger 0 did not start an attack in this
                    // frame, so one frame never starts two coroutines.
                    if ((!attack_Started && (Input.touchCount > 1)) && ((Input.GetTouch(1).phase == TouchPhase.Began) && !player_Stats.using_UI))
                    {
                        {
                            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
                            {
                                {
                                    using_Touch_2 = true;
                                    player_Stats.is_Attacking = true;
                                    StartCoroutine_Auto(Attack());
                                }
                            }
                        }
                    }
                }
            }
            // Clearing the button flag turns one press into one jump; jump_Toggle then blocks
            // further jumps and hops until OnCollisionEnter reports a landing. VelocityChange adds
            // 10 units/s upward whatever the mass.
            if ((player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle) && !player_Stats.immobile)
            {
                {
                    player_Stats.ui_Button_Movement_Jump = false;
                    transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 10, 0), ForceMode.VelocityChange);
                    player_Stats.jump_Toggle = true;
                }
            }
            else if ((Input.touchCount == 0))
            {
                {
                    player_Stats.is_Attacking = false;
                }
            }
            else if ((using_Touch_2 == true))
            {
                {
                    if ((Input.touchCount == 1))
                    {
                        {
                            if ((Input.GetTouch(0).phase == TouchPhase.Ended))
                            {
                                {
                                    using_Touch_2 = false;
                                    player_Stats.is_Attacking = false;
                                    return;
                                }
                            }
                        }
                    }
                    if ((Input.touchCount == 2))
                    {
                        {
                            if ((Input.GetTouch(1).phase == TouchPhase.Ended))
                            {
                                {
                                    using_Touch_2 = false;
                                    player_Stats.is_Attacking = false;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// The combo swap spawns the combo object, switches the form and destroys this one.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (!player_Stats.immobile)
        {
            if ((action_Pressed == true))
            {
                {
                    Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
                    player_Elements_Combos.SwitchForm();
                    Destroy(gameObject);
                }
            }
            // A hop needs the cooldown to be over and the form to be grounded. The button is not
            // cleared, so holding it repeats the hop after each landing once 0.5 s has passed.
            if ((player_Stats.ui_Button_Movement_Right && !cooldown_Jump) && !player_Stats.jump_Toggle)
            {
                {
                    if ((direction_Toggle == 1))
                    {
                        {
                            transform.Rotate(new Vector3(0, -180, 0));
                            direction_Toggle = 0;
                        }
                    }
                    // With speed 6, the velocity change is (6, 6, 0): a 45-degree hop up and to
                    // the right.
                    GetComponent<Rigidbody>().AddForce(new Vector3(player_Stats.speed, player_Stats.speed, 0), ForceMode.VelocityChange);
                    player_Stats.jump_Toggle = true;
                    StartCoroutine_Auto(Cooldown());
                }
            }
            else if ((player_Stats.ui_Button_Movement_Left && !cooldown_Jump) && !player_Stats.jump_Toggle)
            {
                {
                    if ((direction_Toggle == 0))
                    {
                        {
                            transform.Rotate(new Vector3(0, 180, 0));
                            direction_Toggle = 1;
                        }
                    }
                    GetComponent<Rigidbody>().AddForce(new Vector3(-player_Stats.speed, player_Stats.speed, 0), ForceMode.VelocityChange);
                    player_Stats.jump_Toggle = true;
                    StartCoroutine_Auto(Cooldown());
                }
            }
        }
        // The flag is cleared on every physics step, even while immobile, so a press made while
        // frozen is dropped instead of saved.
        action_Pressed = false;
    }
    
    /// <summary>
    /// Touching any object not tagged Player, walls included, counts as landing and allows the next
    /// jump or hop.
    /// </summary>
    public virtual void OnCollisionEnter(Collision other)
    {
        if ((other.gameObject.tag == "Player"))
        {
            return;
        }
        player_Stats.jump_Toggle = false;
    }
    
    /// <summary>
    /// Loop example: with mana at 12 there are ticks at 12, 9 and 6, mana ends at 3, and the strict
    /// &gt; 3 check stops the loop after about 0.75 s.
    /// </summary>
    public virtual IEnumerator Attack()
    {
        particle_System_Current = transform.FindChild("Particle_System_Form_Fire");
        particle_System_Current.GetComponent<ParticleSystem>().Play();
        sound_Attack_Fire.Play();
        if (!is_Attacking_Local)
        {
            is_Attacking_Local = true;
            while (player_Stats.is_Attacking == true && player_Stats.mana_Current > 3)
            {
                // The sphere also catches the form's own collider; that collider gets the "Fire"
                // message, which StatusParticles below ignores because it holds neither True nor
                // False.
                collider_Array = Physics.OverlapSphere(transform.position, 0.75f);
                for (int hit = 0; hit < collider_Array.Length; hit++)
                {
                    collider_Array[hit].gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
                    // Only non-trigger colliders with a Rigidbody whose tag is not Player take
                    // damage; they get "Fire Normal|10" and then "Status|Fire|5|5".
                    if (collider_Array[hit].GetComponent<Rigidbody>() && !collider_Array[hit].isTrigger && collider_Array[hit].GetComponent<Rigidbody>().tag != "Player")
                    {
                        collider_Array[hit].gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
                        collider_Array[hit].gameObject.SendMessage("HazardDamage", "Status|Fire|" + player_Stats.damage_Status_Amount + "|" + player_Stats.damage_Status_Time, SendMessageOptions.DontRequireReceiver);
                    }
                }
                player_Stats.mana_Current = (player_Stats.mana_Current - 3);
                yield return new WaitForSeconds(0.25f);
            }
            // Reached when the touch is released or mana runs low; clearing both flags lets a new
            // touch start another attack.
            sound_Attack_Fire.Stop();
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            player_Stats.is_Attacking = false;
            is_Attacking_Local = false;
        }
    }
    
    /// <summary>
    /// A second call while the cooldown is running does nothing, so the "Jumped" trigger fires once
    /// per hop.
    /// </summary>
    public virtual IEnumerator Cooldown()
    {
        if (!cooldown_Jump)
        {
            {
                animator.SetTrigger("Jumped");
                cooldown_Jump = true;
                yield return new WaitForSeconds(0.5f);
                cooldown_Jump = false;
            }
        }
    }
    
    /// <summary>
    /// Spawns a floating damage number at the form, parents it to the form's canvas so it turns
    /// with that canvas, and forwards the info string unchanged.
    /// </summary>
    public virtual void GetUIDamageInfo(string info)
    {
        ui_Damage_Info = info;
        ui_Damage_Number_Spawned = ((GameObject)Instantiate(ui_Damage_Number, transform.position, Quaternion.identity));
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Number_Spawned.transform.position = transform.position;
        ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Works like GetUIDamageInfo but uses the status prefab.
    /// </summary>
    public virtual void GetUIStatusInfo(string info)
    {
        ui_Status_Info = info;
        ui_Damage_Status_Spawned = ((GameObject)Instantiate(ui_Damage_Status, transform.position, Quaternion.identity));
        ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Status_Spawned.transform.position = transform.position;
        ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Expects "&lt;name&gt; True" or "&lt;name&gt; False"; removing the suffix gives the child
    /// name, so "Ice True" plays Particle_System_Form_Normal_Status_Ice. True is checked first, and
    /// strings with neither word do nothing.
    /// </summary>
    public virtual IEnumerator StatusParticles(string particle_System)
    {
        if (particle_System.Contains("True"))
        {
            {
                particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty));
                particle_System_Current.GetComponent<ParticleSystem>().Play();
                if ((particle_System.Contains("Ice") == true))
                {
                    {
                        effect_Ice_Block.gameObject.SetActive(true);
                        // The ice block grows by 0.1 every 0.1 s up to scale 1, about one second,
                        // and stops early if a False message hides it.
                        while ((effect_Ice_Block.localScale.x < 1) && effect_Ice_Block.gameObject.activeSelf)
                        {
                            {
                                effect_Ice_Block.localScale = (effect_Ice_Block.localScale + new Vector3(0.1f, 0.1f, 0.1f));
                                yield return new WaitForSeconds(0.1f);
                            }
                        }
                    }
                }
            }
        }
        else if (particle_System.Contains("False"))
        {
            {
                particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty));
                particle_System_Current.GetComponent<ParticleSystem>().Stop();
                if ((particle_System.Contains("Ice") == true))
                {
                    {
                        // Hiding the block also ends a growth loop that is still running, because
                        // that loop checks activeSelf.
                        effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                        effect_Ice_Block.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
