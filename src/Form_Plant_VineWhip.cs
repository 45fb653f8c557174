/*
 * Drives a melee plant form that walks, jumps and whips with an animation when the screen is
 * tapped. Start writes its values into the shared GameInfo_Player_Stats, which
 * Form_Plant_VineWhip_Attack reads to damage whatever the whip touches. Update handles jump and
 * touch input; FixedUpdate moves the body and, on the Action button, spawns the combo object and
 * destroys this form. action_Pressed carries that press from Update to FixedUpdate, and the stats
 * flags is_Attacking, jump_Toggle and immobile decide which actions may run. Incoming damage and
 * status messages produce floating text and particle effects.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Form_Plant_VineWhip : MonoBehaviour
{
    private GameInfo_Elements_Combos player_Elements_Combos;
    private GameInfo_Player_Stats player_Stats;
    private Animator animator;
    private Transform particle_System_Current;
    private Transform effect_Ice_Block;
    private Transform form_Body;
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
    /// 0 means facing right and 1 facing left; only form_Body is turned, so the root transform
    /// keeps its rotation.
    /// </summary>
    public int direction_Toggle;
    private AudioSource sound_Source;
    /// <summary>
    /// Not assigned in this code; Attack plays it on every whip.
    /// </summary>
    public AudioSource sound_Source_Attack;
    private AudioClip sound_Movement;
    private AudioClip sound_Jump;

    public virtual void Start()
    {
        ui_Damage_Number = ((GameObject) Resources.Load("Prefabs/UI/Text_Damage_Number"));
        ui_Damage_Status = ((GameObject) Resources.Load("Prefabs/UI/Text_Damage_Status"));
        player_Elements_Combos = ((GameInfo_Elements_Combos) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos)));
        player_Stats = ((GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
        animator = ((Animator) gameObject.GetComponentInChildren(typeof(Animator)));
        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Canvas = transform.FindChild("UI_Canvas");
        ui_Text_Info = ((UnityEngine.UI.Text) transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(UnityEngine.UI.Text)));
        effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
        form_Body = transform.FindChild("Form_Plant_VineWhip_Body");
        player_Stats.gameObject_Player = gameObject;
        player_Stats.is_Attacking = false;
        player_Stats.disable_Regen = false;
        // Form_Plant_VineWhip_Attack sends damage_Type and damage_Amount with each hit, so a whip
        // from this form sends "Plant Normal|20".
        player_Stats.damage_Amount = 20;
        player_Stats.damage_Type = "Plant Normal";
        player_Stats.damage_Status_Amount = 0;
        player_Stats.damage_Status_Time = 0;
        player_Stats.speed = 4;
        player_Stats.jump_Toggle = false;
        direction_Toggle = 0;
        animator.enabled = true;
        sound_Source = GetComponent<AudioSource>();
        sound_Movement = ((AudioClip) Resources.Load("Sounds/Forms/Fire/Form_FirePlant_BlazeCreeper_Movement"));
        sound_Jump = ((AudioClip) Resources.Load("Sounds/Forms/Fire/Form_FirePlant_BlazeCreeper_Jump"));
        // The description goes to the player UI and the local text is hidden so it shows only
        // there.
        player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
        ui_Text_Info.enabled = false;
    }

    public virtual void OnEnable()
    {
        // OnEnable runs before Start on the first enable, so player_Stats is null then; this reset
        // only runs when the form is enabled again, clearing flags and leftover status effects.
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
        // Turning only rotates form_Body here, yet the canvas is still held at the inverse of the
        // root rotation so its text stays upright.
        ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
        // One press gives one jump; jump_Toggle stays true until OnCollisionEnter sees a landing,
        // which blocks jumping in midair.
        if (player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile)
        {
            player_Stats.ui_Button_Movement_Jump = false;
            animator.SetTrigger("Jump");
            sound_Source.clip = sound_Jump;
            sound_Source.pitch = Random.Range(0.8f, 1.1f);
            sound_Source.loop = false;
            sound_Source.Play();
            transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 7, 0), ForceMode.Impulse);
            player_Stats.jump_Toggle = true;
        }
        // A tap whips only with at least 10 mana, no attack in progress and the form free to move;
        // touches over a UI element are ignored.
        if (Input.touchCount > 0 && !player_Stats.is_Attacking && player_Stats.mana_Current >= 10 && !player_Stats.immobile)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && !player_Stats.using_UI)
            {
                if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    // Returning here stops a second finger from starting a second whip in the same
                    // frame.
                    StartCoroutine_Auto(Attack("Single Fire"));
                    return;
                }
            }
            if (Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && !player_Stats.using_UI)
            {
                if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
                {
                    StartCoroutine_Auto(Attack("Single Fire"));
                }
            }
        }
    }

    public virtual void FixedUpdate()
    {
        if (!player_Stats.immobile)
        {
            if (action_Pressed == true)
            {
                // Destroy takes effect at the end of the frame, so the rest of this step still
                // runs after the combo object appears.
                Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
                player_Elements_Combos.SwitchForm();
                Destroy(gameObject);
            }
            if (player_Stats.ui_Button_Movement_Right)
            {
                if (!sound_Source.isPlaying)
                {
                    // Pitch is not reset here, so the movement loop keeps whatever random pitch
                    // the last jump set.
                    sound_Source.loop = true;
                    sound_Source.clip = sound_Movement;
                    sound_Source.Play();
                }
                animator.SetBool("is_Moving", true);
                if (direction_Toggle == 1)
                {
                    form_Body.Rotate(new Vector3(0, -180, 0));
                    direction_Toggle = 0;
                }
                // Time.deltaTime is the fixed step in FixedUpdate: with a 0.02 s step, speed 4
                // moves 0.08 units per step.
                GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
            }
            else
            {
                if (player_Stats.ui_Button_Movement_Left)
                {
                    if (!sound_Source.isPlaying)
                    {
                        sound_Source.loop = true;
                        sound_Source.clip = sound_Movement;
                        sound_Source.Play();
                    }
                    animator.SetBool("is_Moving", true);
                    if (direction_Toggle == 0)
                    {
                        form_Body.Rotate(new Vector3(0, 180, 0));
                        direction_Toggle = 1;
                    }
                    GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position - new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
                }
                else
                {
                    // Walking stops only when no button and no keyboard axis is held; sound keeps
                    // playing mid-jump so the jump sound finishes.
                    if ((Input.GetAxis("Horizontal")) == 0)
                    {
                        if(!player_Stats.jump_Toggle)
                        {
                            sound_Source.Stop();
                        }
                        animator.SetBool("is_Moving", false);
                    }
                }
            }
        }
        else
        {
            if ((player_Stats.immobile) == true)
            {
                sound_Source.Stop();
                animator.SetBool("is_Moving", false);
            }
        }
        // Cleared after every physics step, so a press made while immobile is dropped.
        action_Pressed = false;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        // Any collision with a collider not tagged Player counts as a landing.
        if ((other.gameObject.tag) == "Player")
        {
            return;
        }
        player_Stats.jump_Toggle = false;
    }

    public virtual IEnumerator Attack(string attack_Type)
    {
        player_Stats.mana_Current = player_Stats.mana_Current - 10;
        sound_Source_Attack.Play();
        // is_Attacking stays true for 0.3 s, blocking new taps; once it turns false
        // Form_Plant_VineWhip_Attack empties its list of bodies hit.
        player_Stats.is_Attacking = true;
        // Only "Single Fire" starts the animation; any other type still spends mana and sets
        // is_Attacking.
        if (attack_Type == "Single Fire") { animator.SetTrigger("attack"); }
        yield return new WaitForSeconds(0.3f);
        player_Stats.is_Attacking = false;
    }

    /// <summary>
    /// Spawns one floating number per call, parented to the form's canvas so it follows the form,
    /// and forwards the string through GetDamageStats.
    /// </summary>
    public virtual void GetUIDamageInfo(string info)
    {
        ui_Damage_Info = info;
        ui_Damage_Number_Spawned = ((GameObject) Instantiate(ui_Damage_Number, transform.position, Quaternion.identity));
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Number_Spawned.transform.position = transform.position;
        ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void GetUIStatusInfo(string info)
    {
        ui_Status_Info = info;
        ui_Damage_Status_Spawned = ((GameObject) Instantiate(ui_Damage_Status, transform.position, Quaternion.identity));
        ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Status_Spawned.transform.position = transform.position;
        ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Takes "&lt;name&gt; True" or "&lt;name&gt; False"; the suffix is stripped to find the child,
    /// so "Ice False" stops Particle_System_Form_Normal_Status_Ice.
    /// </summary>
    public virtual IEnumerator StatusParticles(string particle_System)
    {
        if (particle_System.Contains("True"))
        {
            particle_System_Current = transform.FindChild(("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty)));
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            if ((particle_System.Contains("Ice")) == true)
            {
                effect_Ice_Block.gameObject.SetActive(true);
                // Growth of 0.2 every 0.1 s from 0.1 reaches 2.1 after ten steps, about one
                // second, or stops early once the block is deactivated.
                while (effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf)
                {
                    effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else
        {
            if (particle_System.Contains("False"))
            {
                particle_System_Current = transform.FindChild(("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty)));
                particle_System_Current.GetComponent<ParticleSystem>().Stop();
                if ((particle_System.Contains("Ice")) == true)
                {
                    effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                    effect_Ice_Block.gameObject.SetActive(false);
                }
            }
        }
    }
}
