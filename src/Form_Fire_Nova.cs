/*
 * Runs a fire player form that walks, jumps, and on a tap spends 50 mana to charge for a second
 * and then blast everything within 4.5 units. Start binds scene objects, writes this form's values
 * into the shared GameInfo_Player_Stats and loads three clips, which all play through one
 * AudioSource. Update starts jumps and the Attack coroutine, and FixedUpdate moves the body and
 * handles the combo swap. JumpDetection ends a jump by raycasting for the ground, since
 * OnCollisionEnter is empty. StatusParticles, GetUIDamageInfo and GetUIStatusInfo take string
 * messages and show status effects and floating damage text.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable()]
public class Form_Fire_Nova : MonoBehaviour
{
    private GameInfo_Elements_Combos player_Elements_Combos;
    private GameInfo_Player_Stats player_Stats;
    /// <summary>
    /// Holds the status particle system played most recently, so that OnEnable can stop it.
    /// </summary>
    private Transform particle_System_Current;
    private Transform particle_System_Suck_In;
    private Transform particle_System_Explode;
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
    /// 0 while facing right (the start) and 1 after the body has turned 180 degrees to face left.
    /// </summary>
    private int direction_Toggle;
    private Collider[] collider_Array;
    private RaycastHit raycast_Hit;
    public Vector3 normal_Last_Hit;
    public float buffer_Amount;
    /// <summary>
    /// Jump, suck and explode sounds share this one source, so starting a sound cuts off the one
    /// already playing.
    /// </summary>
    private AudioSource sound_Source;
    private AudioClip sound_Suck;
    private AudioClip sound_Explode;
    private AudioClip sound_Jump;
    
    public virtual void Start()
    {
        ui_Damage_Number = ((GameObject)Resources.Load("Prefabs/UI/Text_Damage_Number"));
        ui_Damage_Status = ((GameObject)Resources.Load("Prefabs/UI/Text_Damage_Status"));
        player_Elements_Combos = ((GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos)));
        player_Stats = ((GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Canvas = transform.FindChild("UI_Canvas");
        ui_Text_Info = ((Text)transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(Text)));
        effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
        camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
        // Both effect systems sit under Form_Nova_Body and are used only by Attack.
        particle_System_Suck_In = transform.FindChild("Form_Nova_Body/Particle_System_Form_Suck_In");
        particle_System_Explode = transform.FindChild("Form_Nova_Body/Particle_System_Form_Explode");
        player_Stats.gameObject_Player = gameObject;
        player_Stats.is_Attacking = false;
        player_Stats.disable_Regen = false;
        // Attack sends these values as "Fire Fire|50" and "Status|Fire|5|3".
        player_Stats.damage_Amount = 50;
        player_Stats.damage_Type = "Fire Fire";
        player_Stats.damage_Status_Amount = 5;
        player_Stats.damage_Status_Time = 3;
        player_Stats.speed = 5;
        player_Stats.jump_Toggle = false;
        direction_Toggle = 0;
        buffer_Amount = 0.6f;
        sound_Source = GetComponent<AudioSource>();
        sound_Explode = ((AudioClip)Resources.Load("Sounds/Forms/Fire/Form_Fire_Nova_Explode"));
        sound_Jump = ((AudioClip)Resources.Load("Sounds/Forms/Fire/Form_Fire_Nova_Jump"));
        sound_Suck = ((AudioClip)Resources.Load("Sounds/Forms/Fire/Form_Fire_Nova_Suck"));
        player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
        ui_Text_Info.enabled = false;
    }
    
    public virtual void OnEnable()
    {
        // On the first enable OnEnable runs before Start, so player_Stats is still null and the
        // reset is skipped; on later enables it clears flags left set by an interrupted jump,
        // attack or freeze.
        if (player_Stats != null)
        {
            player_Stats.is_Attacking = false;
            player_Stats.disable_Regen = false;
            player_Stats.jump_Toggle = false;
            player_Stats.immobile = false;
            player_Stats.is_Healing = false;
            player_Stats.is_Regen = false;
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

    public virtual void Update()
    {
        if (Input.GetButtonDown("Action")) action_Pressed = true;
        // Counter-rotates the canvas so its text stays readable after the body turns 180 degrees.
        ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
        // Clearing the button flag turns one press into one jump; jump_Toggle blocks more jumps
        // until JumpDetection sees ground. Jumping is allowed during an attack.
        if ((player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle) && !player_Stats.immobile)
        {
            {
                player_Stats.ui_Button_Movement_Jump = false;
                sound_Source.clip = sound_Jump;
                sound_Source.pitch = UnityEngine.Random.Range(0.8f, 1.1f);
                sound_Source.Play();
                ((Rigidbody)transform.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(0, 14, 0), ForceMode.VelocityChange);
                player_Stats.jump_Toggle = true;
                StartCoroutine_Auto(JumpDetection());
            }
        }
        // An attack needs at least 50 mana and no attack already running. StartCoroutine runs
        // Attack up to its first yield at once, so is_Attacking is already true by the next frame.
        if ((((Input.touchCount > 0) && !player_Stats.is_Attacking) && (player_Stats.mana_Current >= 50)) && !player_Stats.immobile)
        {
            {
                if (((Input.GetTouch(0).phase == TouchPhase.Began) && !player_Stats.using_UI))
                {
                    {
                        if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                        {
                            {
                                StartCoroutine_Auto(Attack("Explode"));
                                // Returning here stops finger 1 from starting a second attack in
                                // the same frame.
                                return;
                            }
                        }
                    }
                }
                // Finger 1 is reached only when finger 0 did not start an attack, for example
                // because it began over a UI element.
                if ((Input.touchCount > 1) && ((Input.GetTouch(1).phase == TouchPhase.Began) && !player_Stats.using_UI))
                {
                    {
                        if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
                        {
                            {
                                StartCoroutine_Auto(Attack("Explode"));
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// In FixedUpdate, Time.deltaTime is the fixed step, so with speed 5 and a 0.02 s step the body
    /// moves 0.1 units per step, or 5 units/s. Right wins when both buttons are held, and movement
    /// is not blocked during a jump.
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
            if (player_Stats.ui_Button_Movement_Right)
            {
                {
                    if ((direction_Toggle == 1))
                    {
                        {
                            transform.Rotate(new Vector3(0, -180, 0));
                            direction_Toggle = 0;
                        }
                    }
                    GetComponent<Rigidbody>().MovePosition((GetComponent<Rigidbody>().position + (new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime)));
                }
            }
            else if (player_Stats.ui_Button_Movement_Left)
            {
                {
                    if ((direction_Toggle == 0))
                    {
                        {
                            transform.Rotate(new Vector3(0, 180, 0));
                            direction_Toggle = 1;
                        }
                    }
                    GetComponent<Rigidbody>().MovePosition((GetComponent<Rigidbody>().position - (new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime)));
                }
            }
        }
        // The flag is cleared on every physics step, even while immobile, so a press made while
        // frozen is dropped.
        action_Pressed = false;
    }
    
    public virtual void OnCollisionEnter(Collision other)
    {
    }
    
    /// <summary>
    /// Mana is spent and is_Attacking set before anything is checked or awaited, so an attack_Type
    /// other than "Explode" still costs 50 mana and only waits 0.5 s.
    /// </summary>
    public virtual IEnumerator Attack(string attack_Type)
    {
        player_Stats.mana_Current = (player_Stats.mana_Current - 50);
        player_Stats.is_Attacking = true;
        if ((attack_Type == "Explode"))
        {
            {
                sound_Source.clip = sound_Suck;
                sound_Source.pitch = UnityEngine.Random.Range(0.7f, 1f);
                sound_Source.Play();
                particle_System_Suck_In.GetComponent<ParticleSystem>().Play();
                player_Stats.disable_Regen = true;
                // One-second charge with the suck-in effect, while regen is disabled.
                yield return new WaitForSeconds(1f);
                // The sphere also catches the form's own collider; it gets the "Fire" message,
                // which StatusParticles ignores because it holds neither True nor False.
                collider_Array = Physics.OverlapSphere(transform.position, 4.5f);
                for (int hit = 0; hit < collider_Array.Length; hit++)
                {
                    collider_Array[hit].gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
                    if (collider_Array[hit].GetComponent<Rigidbody>() && !collider_Array[hit].isTrigger && collider_Array[hit].GetComponent<Rigidbody>().tag != "Player")
                    {
                        collider_Array[hit].gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
                        collider_Array[hit].gameObject.SendMessage("HazardDamage", "Status|Fire|" + player_Stats.damage_Status_Amount + "|" + player_Stats.damage_Status_Time, SendMessageOptions.DontRequireReceiver);
                        // Impulse of 12 falling off over the 4.5 radius, with no upward modifier,
                        // so targets are pushed straight away from the centre.
                        collider_Array[hit].GetComponent<Rigidbody>().AddExplosionForce(12f, transform.position, 4.5f, 0, ForceMode.Impulse);
                    }
                }
                sound_Source.clip = sound_Explode;
                sound_Source.pitch = UnityEngine.Random.Range(0.8f, 1.1f);
                sound_Source.Play();
                // Turning the object off and on before Play makes the burst restart on every
                // attack.
                particle_System_Explode.gameObject.SetActive(false);
                particle_System_Explode.gameObject.SetActive(true);
                particle_System_Explode.GetComponent<ParticleSystem>().Play();
                camera_Main.SendMessage("CameraShake", 2f);
            }
        }
        // Holds is_Attacking and blocks regen for 0.5 s after the blast, so a full Explode locks
        // new attacks for about 1.5 s.
        yield return new WaitForSeconds(0.5f);
        player_Stats.disable_Regen = false;
        player_Stats.is_Attacking = false;
    }
    
    /// <summary>
    /// Checks every 0.1 s for a collider within 2 units straight down. Requiring a vertical
    /// velocity at or below zero keeps the ground under the form right after takeoff from ending
    /// the jump.
    /// </summary>
    public virtual IEnumerator JumpDetection()
    {
        while (player_Stats.jump_Toggle)
        {
            {
                yield return new WaitForSeconds(0.1f);
                if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), 2f) && GetComponent<Rigidbody>().velocity.y <= 0)
                {
                    player_Stats.jump_Toggle = false;
                }
            }
        }
    }
    
    public virtual void GetUIDamageInfo(string info)
    {
        ui_Damage_Info = info;
        ui_Damage_Number_Spawned = ((GameObject)Instantiate(ui_Damage_Number, transform.position, Quaternion.identity));
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Number_Spawned.transform.position = transform.position;
        ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
    }
    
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
    /// name. True is checked first, and strings with neither word do nothing.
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
                        // The ice block grows by 0.2 every 0.1 s, from 0.1 up to scale 2, in about
                        // a second, and stops early if a False message hides it.
                        while ((effect_Ice_Block.localScale.x < 2) && effect_Ice_Block.gameObject.activeSelf)
                        {
                            {
                                effect_Ice_Block.localScale = (effect_Ice_Block.localScale + new Vector3(0.2f, 0.2f, 0.2f));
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
