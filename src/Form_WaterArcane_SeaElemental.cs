/*
 * Drives one player form and shares its state through the stats object found on
 * "GameInfo_Scripts_Holder". Start writes this form's damage, type and speed into that object, and
 * the other members read and write its flags (is_Attacking, jump_Toggle, immobile). Update handles
 * jump and touch-attack input and starts coroutines for them. FixedUpdate applies movement from
 * the UI buttons and, after an Action press, spawns the combo form and destroys this one. Attack
 * holds is_Attacking true for one second, and the hit script watches that flag to reset its hit
 * list.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class Form_WaterArcane_SeaElemental : MonoBehaviour
{
    //Script var's:
    private GameInfo_Elements_Combos player_Elements_Combos;
    private GameInfo_Player_Stats player_Stats;

    //GameObject var's:
    private Animator animator;
    private Transform particle_System_Current;
    private Transform effect_Ice_Block;
    private GameObject camera_Main;
    private Transform form_Body;
    //UI Text:
    private GameObject player_UI;
    private Transform ui_Canvas;
    private Text ui_Text_Info;
    //UI Numbers:
    private GameObject ui_Damage_Number;
    private GameObject ui_Damage_Number_Spawned;
    private Vector3 ui_Damage_Number_Position;
    //UI Status:
    private GameObject ui_Damage_Status;
    private GameObject ui_Damage_Status_Spawned;

    //UI var's:
    private string ui_Damage_Info;
    private string ui_Status_Info;

    //Movement var's:
    public int direction_Toggle;

    //Effects:
    private bool is_Shaking;

    //Sound Effects:
    private AudioSource sound_Source;
    public AudioSource sound_Source_Attack;

    private AudioClip sound_Movement;
    private AudioClip sound_Jump;

    /// <summary>
    /// Loads the UI prefabs and looks up scene objects by name and child path. These objects must
    /// exist, or the casts and later member access fail with a null reference.
    /// </summary>
    void Start()
    {
        ui_Damage_Number = Resources.Load("Prefabs/UI/Text_Damage_Number") as GameObject;
        ui_Damage_Status = Resources.Load("Prefabs/UI/Text_Damage_Status") as GameObject;

        player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
        player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Canvas = transform.FindChild("UI_Canvas");
        ui_Text_Info = (Text)transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(Text));
        effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
        camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
        form_Body = transform.FindChild("Form_WaterArcane_SeaElemental_Body");

        // Registers this object as the active player and sets the shared stats to this form's
        // values: 40 Arcane damage and a speed of 4 units per second, which FixedUpdate uses for
        // movement.
        player_Stats.gameObject_Player = this.gameObject;
        player_Stats.is_Attacking = false;
        player_Stats.disable_Regen = false;
        player_Stats.damage_Amount = 40;
        player_Stats.damage_Type = "Arcane";
        player_Stats.damage_Status_Amount = 0;
        player_Stats.damage_Status_Time = 0;
        player_Stats.speed = 4;
        player_Stats.jump_Toggle = false;
        direction_Toggle = 0;

        sound_Source = this.GetComponent<AudioSource>();
        sound_Movement = Resources.Load("Sounds/Forms/Arcane/Form_WaterArcane_SeaElemental_Movement") as AudioClip;
        sound_Jump = Resources.Load("Sounds/Forms/Arcane/Form_WaterArcane_SeaElemental_Jump") as AudioClip;
        
        // Hands the form description to the player HUD, then hides the local copy so the text
        // appears only on the HUD.
        player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
        ui_Text_Info.enabled = false;
    }

    /// <summary>
    /// OnEnable runs before Start on the first activation, so player_Stats is still null then and
    /// the reset is skipped. On later re-enables it clears the attack, jump, immobility and healing
    /// flags and hides any status particles or ice block left active.
    /// </summary>
    void OnEnable()
    {
        if(player_Stats != null) 
        {
            transform.GetComponent<Collider>().enabled = true;

            player_Stats.is_Attacking = false;
            player_Stats.disable_Regen = false;
            player_Stats.jump_Toggle = false;
            player_Stats.immobile = false;
            player_Stats.is_Healing = false;
            player_Stats.is_Regen = false;

            if(particle_System_Current != null) { particle_System_Current.GetComponent<ParticleSystem>().Stop(); }
            // 0.1 is the scale that StatusParticles grows the ice block from.
            if(effect_Ice_Block != null) { effect_Ice_Block.localScale = new Vector3 (0.1f, 0.1f, 0.1f); effect_Ice_Block.gameObject.SetActive(false); }
        }
    }

    bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

    void Update()
    {
        if (Input.GetButtonDown("Action")) action_Pressed = true;
        // Counter-rotates the child canvas so its text stays upright whatever this form's
        // rotation. For example, a 180° rotation about Y gives the canvas a local rotation of
        // -180°.
        ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);

        // A jump needs the form to be grounded (jump_Toggle false) and not immobile. The button
        // flag is consumed here, so one press gives at most one jump.
        if (player_Stats.ui_Button_Movement_Jump && !player_Stats.jump_Toggle && !player_Stats.immobile)
        {
            player_Stats.ui_Button_Movement_Jump = false;

            animator.SetTrigger("Jump");

            sound_Source.clip = sound_Jump;
            sound_Source.loop = false;
            sound_Source.Play();
            // VelocityChange adds 7 units per second of upward velocity whatever the mass.
            transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 7, 0), ForceMode.VelocityChange);

            player_Stats.jump_Toggle = true;

            // JumpDetection polls for landing until jump_Toggle clears, and OnCollisionEnter can
            // also clear it.
            StartCoroutine(JumpDetection());
        }

        //This allows the user to attack by touching the screen:
        if (Input.touchCount > 0 &&
            !player_Stats.is_Attacking &&
            player_Stats.mana_Current >= 10 &&
            !player_Stats.immobile)
        {
            // Only a touch that begins this frame counts, and the outer check needs at least 10
            // mana, which Attack spends. If the first touch is over UI, a second touch beginning
            // in the same frame can fire instead.
            if (Input.GetTouch(0).phase == TouchPhase.Began &&
                !player_Stats.using_UI)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    StartCoroutine(Attack("Single Fire"));
                }

                else if (Input.touchCount > 1 &&
                         Input.GetTouch(1).phase == TouchPhase.Began &&
                         !player_Stats.using_UI)
                {
                    if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
                    {
                        StartCoroutine(Attack("Single Fire"));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Right takes priority when both buttons are held. direction_Toggle (0 right, 1 left) flips
    /// form_Body 180° only when the direction changes, and the attack script reads it for
    /// knockback. Movement per step is speed times the fixed step: with a 0.02 s step, 4 × 0.02 =
    /// 0.08 units.
    /// </summary>
    void FixedUpdate()
    {
        if (!player_Stats.immobile)
        {

            // Replaces this form: instantiates the combo prefab here, tells the combos script to
            // switch, and destroys this object.
            if (action_Pressed == true) //ACTION SWITCH:
            {
                Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
                player_Elements_Combos.SwitchForm();
                Destroy(this.gameObject);
            }

            //CHECK MOVEMENT (MOVING RIGHT):
            if (player_Stats.ui_Button_Movement_Right)
            {
                // Starts the looping movement sound only when nothing is playing, so a jump sound
                // finishes before the loop begins.
                if (!sound_Source.isPlaying)
                {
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

                transform.GetComponent<Rigidbody>().MovePosition(transform.GetComponent<Rigidbody>().position + new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
            }

            //CHECK MOVEMENT (MOVING LEFT):
            else if (player_Stats.ui_Button_Movement_Left)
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

                transform.GetComponent<Rigidbody>().MovePosition(transform.GetComponent<Rigidbody>().position - new Vector3(player_Stats.speed, 0, 0) * Time.deltaTime);
            }

            //NOT MOVING:
            else if (Input.GetAxis("Horizontal") == 0)
            {
                // Keeps the sound playing while airborne so the jump sound is not cut off.
                if (!player_Stats.jump_Toggle) { sound_Source.Stop(); }

                animator.SetBool("is_Moving", false);
            }
        }

        else if (player_Stats.immobile == true)
        {
            sound_Source.Stop();
            animator.SetBool("is_Moving", false);
        }
        // Clears the latched press after every physics step, so one press acts at most once.
        action_Pressed = false;
    }

    /// <summary>
    /// Contact with any object not tagged "Player" clears jump_Toggle and allows jumping again,
    /// alongside the raycast check in JumpDetection.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            return;
        }
        else
        {
            player_Stats.jump_Toggle = false;
        }
    }

    /// <summary>
    /// Spends 10 mana and plays the attack sound at a random pitch between 0.8 and 1.2.
    /// is_Attacking stays true for 1 s, which blocks new touch attacks. Only "Single Fire" fires
    /// the "attack" trigger and the delayed camera shake.
    /// </summary>
    IEnumerator Attack(string attack_Type)
    {
        player_Stats.mana_Current -= 10;

        sound_Source_Attack.pitch = UnityEngine.Random.Range(0.80f, 1.20f);
        sound_Source_Attack.Play();

        player_Stats.is_Attacking = true;

        if (attack_Type == "Single Fire")
        {
            animator.SetTrigger("attack");
            StartCoroutine(CameraShake());
        }

        yield return new WaitForSeconds(1.0f);

        player_Stats.is_Attacking = false;
    }

    /// <summary>
    /// Checks every 0.1 s. Landing counts when a ray cast 2 units down from the pivot hits
    /// something and vertical velocity is not upward, so a check made while still rising does not
    /// end the jump.
    /// </summary>
    IEnumerator JumpDetection()
    {
        while(player_Stats.jump_Toggle)
        {
            yield return new WaitForSeconds(0.1f);

            if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), 2.0f) && GetComponent<Rigidbody>().velocity.y <= 0)
            {
                player_Stats.jump_Toggle = false;
            }
        }
    }

    /// <summary>
    /// Sends "CameraShake" with 0.2 to the main camera 0.5 s after the attack starts.
    /// </summary>
    IEnumerator CameraShake()
    {
        yield return new WaitForSeconds(0.5f);
        camera_Main.SendMessage("CameraShake", 0.2f);
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Deducts the same 10 mana that Attack does, for callers outside this script.
    /// </summary>
    public void UseMana()
    {
        player_Stats.mana_Current -= 10;
    }

    //SEND DAMAGE INFO TO UI:
    public void GetUIDamageInfo(string info)
    {
        // Spawns a damage-number prefab under the counter-rotated canvas, so it stays upright, and
        // passes the info string through its GetDamageStats.
        ui_Damage_Info = info;
        ui_Damage_Number_Spawned = Instantiate(ui_Damage_Number, transform.position, Quaternion.identity) as GameObject;
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform); ui_Damage_Number_Spawned.transform.position = transform.position;
        ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver);
    }

    //SEND STATUS INFO TO UI:
    public void GetUIStatusInfo(string info)
    {
        ui_Status_Info = info;
        // Works like GetUIDamageInfo but uses the status prefab, which also receives its text
        // through GetDamageStats.
        ui_Damage_Status_Spawned = Instantiate(ui_Damage_Status, transform.position, Quaternion.identity) as GameObject;
        ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform); ui_Damage_Status_Spawned.transform.position = transform.position;
        ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The argument is a status name followed by " True" or " False", and the name selects the
    /// child "Particle_System_Form_Normal_Status_&lt;name&gt;". For example, "Ice True" plays that
    /// system, shows the ice block and grows it by 0.2 every 0.1 s from 0.1 until x reaches 2,
    /// which takes 10 steps and ends near 2.1. Deactivating the block, through "Ice False" or
    /// OnEnable, stops the growth loop early.
    /// </summary>
    public IEnumerator StatusParticles(string particle_System)
    {
        if (particle_System.Contains("True"))
        {
            particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty));
            particle_System_Current.GetComponent<ParticleSystem>().Play();

            if (particle_System.Contains("Ice") == true)
            {
                effect_Ice_Block.gameObject.SetActive(true);

                while (effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf)
                {
                    effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        else if (particle_System.Contains("False"))
        {
            particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty));
            particle_System_Current.GetComponent<ParticleSystem>().Stop();

            if (particle_System.Contains("Ice") == true)
            {
                effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect_Ice_Block.gameObject.SetActive(false);
            }
        }
    }
}
