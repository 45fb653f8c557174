/*
 * A player form that takes touch and on-screen button input to move, jump, aim and fire a
 * continuous beam, and that can swap itself for the next form. Start collects prefabs, sounds and
 * child transforms, then writes this form's base values into the shared player stats. Update aims
 * the pivot at the active touch and starts the Attack coroutine. FixedUpdate moves the body and
 * performs the form switch. While Attack runs, UseMana drains mana every second, and AttackEffect
 * and CameraShake loop until Attack clears is_Attacking. The remaining methods spawn floating
 * damage and status text and toggle status particle effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]

public class Form_Arcane_PureArcaneElemental : MonoBehaviour
{
    /// <summary>
    /// Supplies the next form's prefab through combo when the action button switches forms.
    /// </summary>
    private GameInfo_Elements_Combos player_Elements_Combos;
    /// <summary>
    /// Shared stats object, written in Start and used by all the coroutines; its is_Attacking,
    /// jump_Toggle and immobile flags tie their loops together.
    /// </summary>
    private GameInfo_Player_Stats player_Stats;
    
    private Animator animator;

    /// <summary>
    /// The status particle system that StatusParticles started or stopped most recently; OnEnable
    /// stops it.
    /// </summary>
    private Transform particle_System_Current;
    
    /// <summary>
    /// Ice block effect that grows from scale 0.1 while an Ice status is active.
    /// </summary>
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
    /// 0 means the initial facing (moving right) and 1 means turned around, so the 180 degree turn
    /// happens only once per change of direction.
    /// </summary>
    public int direction_Toggle = 0;
    
    //attack
    
    private LineRenderer attack_Effect;
    
    /// <summary>
    /// Child transform that Update turns toward the world aim point every frame.
    /// </summary>
    private Transform attack_Pivot;
    
    /// <summary>
    /// Attack starts a CameraShake every half second; this guard lets only one shake loop run at a
    /// time.
    /// </summary>
    private bool is_Shaking = false;
    
    private RaycastHit[] hit_Array;
    
    private Vector3 force_Direction;

    /// <summary>
    /// Screen position of the aiming touch, with z set so ScreenToWorldPoint lands at a useful
    /// depth; a camera at z = -10 gives z = 10, which is world z = 0 when the camera faces +z.
    /// </summary>
    private Vector3 mouse_Position;

    /// <summary>
    /// True while a second finger drives the attack; Attack reads it to choose which loop to run.
    /// </summary>
    private bool using_Touch_2 = false;
    
    //sound
    
    private AudioSource sound_Source;
    /// <summary>
    /// A separate source for attack sounds, so starting the beam does not cut off the movement or
    /// jump clip on sound_Source.
    /// </summary>
    public AudioSource sound_Source_Attack;
    
    private AudioClip sound_Movement;
    private AudioClip sound_Jump;
    private AudioClip sound_Attack;
    private AudioClip sound_Attack_Start;

    /// <summary>
    /// Resolves every reference by path or name, so renaming a child or holder object breaks it at
    /// runtime.
    /// </summary>
    public void Start() 
    {
        ui_Damage_Number = (GameObject) Resources.Load("Prefabs/UI/Text_Damage_Number");
        ui_Damage_Status = (GameObject) Resources.Load("Prefabs/UI/Text_Damage_Status");
        
        attack_Effect = (LineRenderer) gameObject.GetComponentInChildren(typeof(LineRenderer));
        
        attack_Pivot = transform.FindChild("Form_ArcaneArcane_PureArcaneElemental_Body/Form_ArcaneArcane_PureArcaneElemental_Body/Form_ArcaneArcane_PureArcaneElemental_Head/Form_Arcane_PureArcaneElemental_Attack_Pivot");
        
        player_Elements_Combos = (GameInfo_Elements_Combos) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
        player_Stats = (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        animator = (Animator) GetComponentInChildren(typeof(Animator));

        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Canvas = transform.FindChild("UI_Canvas");
        ui_Text_Info = (Text) transform.FindChild("UI_Canvas/Text_Form_Info").GetComponent(typeof(Text));
        
        effect_Ice_Block = transform.FindChild("Effect_Ice_Block");
        
        camera_Main = GameObject.FindGameObjectWithTag("MainCamera");

        // Overwrites the shared stats each time this form starts, so a previous form's speed and
        // damage never carry over; here that means 25 Arcane Arcane damage at speed 4.
        player_Stats.gameObject_Player = gameObject;
        player_Stats.is_Attacking = false;
        player_Stats.disable_Regen = false;
        player_Stats.damage_Amount = 25;
        player_Stats.damage_Type = "Arcane Arcane";
        player_Stats.damage_Status_Amount = 0;
        player_Stats.damage_Status_Time = 0;
        player_Stats.speed = 4;
        player_Stats.jump_Toggle = false;
        direction_Toggle = 0;
        
        sound_Source = GetComponent<AudioSource>();
        sound_Movement = (AudioClip) Resources.Load("Sounds/Forms/Arcane/Form_Arcane_PureArcaneElemental_Movement");
        sound_Jump = (AudioClip) Resources.Load("Sounds/Forms/Arcane/Form_Arcane_ArcaneElemental_Jump");
        sound_Attack = (AudioClip) Resources.Load("Sounds/Forms/Arcane/Form_Arcane_PureArcaneElemental_Attack");
        sound_Attack_Start = (AudioClip) Resources.Load("Sounds/Forms/Arcane/Form_Arcane_PureArcaneElemental_AttackStart");
        
        // Passes the form info text to the player UI first, then hides the local copy.
        player_UI.SendMessage("SetTextFormInfo", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);

        ui_Text_Info.enabled = false;
    }
    
    /// <summary>
    /// On the first activation OnEnable runs before Start, so player_Stats is still null and the
    /// reset is skipped; later re-enables clear leftover action flags and status visuals.
    /// </summary>
    public void OnEnable()
    {
        if(player_Stats != null)
        {
            player_Stats.is_Attacking = false;
            player_Stats.disable_Regen = false;
            player_Stats.jump_Toggle = false;
            player_Stats.immobile = false;
            player_Stats.is_Healing = false;
            player_Stats.is_Regen = false;
            
            if(particle_System_Current != null)
            {
                particle_System_Current.GetComponent<ParticleSystem>().Stop();
            }
            
            if(effect_Ice_Block != null)
            {
                // Returns the ice block to its starting size so the next Ice status grows from 0.1
                // again.
                effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect_Ice_Block.gameObject.SetActive(false);

            }
        }
    }

    bool action_Pressed; // The Action press lasts one frame: kept for the next physics step.

    public void Update() 
    {   
        // GetButtonDown is true for only one frame and FixedUpdate may not run in that frame, so
        // the press is latched until FixedUpdate clears it.
        if (Input.GetButtonDown("Action")) action_Pressed = true;
        //rotate ui with character
        ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);

        //move to world point mouse position of camera
        if(Input.touchCount > 1)
        {
            // With two or more touches the second finger aims; with none, the last aim position is
            // kept.
            mouse_Position = Input.GetTouch(1).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
        }
        else if(Input.touchCount == 1)
        {
            mouse_Position = Input.GetTouch(0).position;
            mouse_Position.z = Camera.main.transform.position.z * -1;
        }
        
        
        attack_Pivot.LookAt(Camera.main.ScreenToWorldPoint(mouse_Position));
        
        //control

        //jump
        if(player_Stats.ui_Button_Movement_Jump == true && player_Stats.jump_Toggle == false && player_Stats.immobile == false)
        {
            // Clearing the button flag turns one press into one jump.
            player_Stats.ui_Button_Movement_Jump = false;
            animator.SetTrigger("Jump");
            sound_Source.clip = sound_Jump;
            sound_Source.pitch = Random.Range(0.8f, 1.1f);
            sound_Source.loop = false;
            sound_Source.Play();
            // VelocityChange adds 7 units per second of upward speed whatever the mass.
            transform.GetComponent<Rigidbody>().AddForce(new Vector3(0, 7, 0), ForceMode.VelocityChange);
            player_Stats.jump_Toggle = true;
            // JumpDetection clears jump_Toggle once the body is grounded and falling, which allows
            // the next jump.
            StartCoroutine(JumpDetection());
        }

        // Starting an attack needs at least 10 mana, the amount UseMana takes on its first call.
        if(Input.touchCount > 0 && player_Stats.is_Attacking == false && player_Stats.mana_Current >= 10 && player_Stats.immobile == false)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && player_Stats.using_UI == false)
            {
                // Touches that begin over UI elements, such as the movement buttons, do not fire.
                if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) == false)
                {
                   StartCoroutine(Attack("Continuous Fire")); 
                   // Returning stops the second-touch check from starting another Attack in the
                   // same frame.
                   return;
                }
                
            }
            
            if(Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Began && player_Stats.using_UI == false)
            {
                if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId) == false)
                {
                    // Set before starting the coroutine so that Attack takes the second-touch
                    // loop.
                    using_Touch_2 = true;
                    StartCoroutine(Attack("Continuous Fire")); 
                }
            }
            
        }
        else if(using_Touch_2 == true)
        {
            // Once either finger lifts, the second-touch loop ends on its next check.
            if(Input.touchCount == 1)
            {
                if(Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    using_Touch_2 = false;
                }
            }
            else if (Input.touchCount == 2)
            {
                if(Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    using_Touch_2 = false;
                }
            }
        }
    }
    
   

    public void FixedUpdate()
    {
        if(player_Stats.immobile == false)
        {
            if (action_Pressed == true)
            {    
                //instantiate form and destroy self
                Instantiate(player_Elements_Combos.combo, transform.position, Quaternion.identity);
                // The new form is spawned at this position before this one is destroyed; Destroy
                // takes effect at the end of the frame, so the rest of this step still runs.
                player_Elements_Combos.SwitchForm();
                Destroy(gameObject);
            }
            if (player_Stats.ui_Button_Movement_Right == true)
            {
                //left right movement 
                if(sound_Source.isPlaying == false)
                {
                    sound_Source.loop = true;
                    sound_Source.clip = sound_Movement;
                    sound_Source.Play();
                }
                animator.SetBool("is_Moving", true);
                
                
                // Turns back to face right only if the form last faced left.
                if(direction_Toggle == 1)
                {
                    transform.Rotate(new Vector3(0, -180, 0));
                    direction_Toggle = 0;
                }
                
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so speed 4 with a 0.02
                // step moves 0.08 units per step.
                GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + (new Vector3(player_Stats.speed, 0, 0)) * Time.deltaTime);
            }
            else if(player_Stats.ui_Button_Movement_Left == true)
            {
                if(sound_Source.isPlaying == false)
                {
                    sound_Source.loop = true;
                    sound_Source.clip = sound_Movement;
                    sound_Source.Play();
                }
                animator.SetBool("is_Moving", true);
                
                
                if(direction_Toggle == 0)
                {
                    transform.Rotate(new Vector3(0, 180, 0));
                    direction_Toggle = 1;
                }
                
                GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position - (new Vector3(player_Stats.speed, 0, 0)) * Time.deltaTime);

            }
            else if(Input.GetAxis("Horizontal") == 0)
            {
                if(player_Stats.jump_Toggle == false)
                {
                    sound_Source.Stop();
                    
                }
                animator.SetBool("is_Moving", false);
            }
        }
        else if(player_Stats.immobile == true)
        {
            sound_Source.Stop();
            animator.SetBool("is_Moving", false);
        }
        
        // The latched press is consumed here whether or not it was used.
        action_Pressed = false;
    }
    
    /// <summary>
    /// Any contact with an object not tagged Player counts as landing and allows another jump.
    /// </summary>
    public void OnCollisionEnter(Collision other)
    {
        //ground check
        if(other.gameObject.tag != "Player")
        {
            player_Stats.jump_Toggle = false;
        }
    }
    

    /// <summary>
    /// Both loops repeat every 0.5 s until their touch ends, mana falls below 10 or is_Attacking is
    /// cleared from elsewhere.
    /// </summary>
    public IEnumerator Attack(string attack_Type)
    {
        //attack method
        
        //start playing charge up sounds
        player_Stats.is_Attacking = true;
        // Takes mana at once and then every second; with 25 mana it goes 25, then 15, then 5, and
        // the loop stops at its next check.
        InvokeRepeating("UseMana", 0, 1);
        
        sound_Source_Attack.clip = sound_Attack_Start;
        sound_Source_Attack.loop = false;
        sound_Source_Attack.Play();

        // Gives the start clip 0.326 s before the looping beam clip replaces it.
        yield return new WaitForSeconds(0.326f);
        sound_Source_Attack.clip = sound_Attack;
        sound_Source_Attack.loop = true;
        sound_Source_Attack.Play();

        if(attack_Type == "Continuous Fire")
        {
            if(using_Touch_2 == true)
            {
                // Each pass sphere-casts with radius 0.5 from the body toward the aim point, no
                // farther than that point.
                while(using_Touch_2 == true && player_Stats.mana_Current >= 10 && player_Stats.is_Attacking == true)
                {
                    //faster spawn attacks
                    hit_Array = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, Vector3.Distance(transform.position, Camera.main.ScreenToWorldPoint(mouse_Position)));
                    
                    // A new AttackEffect starts on every pass and each runs until is_Attacking
                    // clears, so several can update the line at once.
                    StartCoroutine(AttackEffect());
                    
                    StartCoroutine(CameraShake());
                    

                    for(int hit = 0; hit < hit_Array.Length; hit++)
                    {
                        // Only solid colliders with a Rigidbody are damaged; the message carries
                        // "type|amount", such as "Arcane Arcane|25".
                        if(hit_Array[hit].collider.isTrigger == false && hit_Array[hit].collider.GetComponent<Rigidbody>())
                        {
                            (hit_Array[hit].transform).gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
                            
                        }
                        
                    }
                    
                    yield return new WaitForSeconds(.5f);
                }
            }
            else
            {
                // Ends as soon as the touch count is no longer exactly one.
                while(Input.touchCount == 1 && player_Stats.mana_Current >= 10 && player_Stats.is_Attacking == true)
                {
                    //faster spawn attacks
                    hit_Array = Physics.SphereCastAll(transform.position, 0.5f, Camera.main.ScreenToWorldPoint(mouse_Position) - transform.position, Vector3.Distance(transform.position, Camera.main.ScreenToWorldPoint(mouse_Position)));
                    
                    StartCoroutine(AttackEffect());
                    
                    StartCoroutine(CameraShake());

                    for(int hit = 0; hit < hit_Array.Length; hit++)
                    {
                        if(hit_Array[hit].collider.isTrigger == false && hit_Array[hit].collider.GetComponent<Rigidbody>())
                        {
                            (hit_Array[hit].transform).gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
                            
                        }
                        
                    }
                    
                    yield return new WaitForSeconds(.5f);
                }
            }
            
        }
        
        // Clearing is_Attacking last also ends the AttackEffect and CameraShake loops at their
        // next checks.
        CancelInvoke("UseMana");

        sound_Source_Attack.Stop();
        player_Stats.is_Attacking = false;
    }
    
    public void UseMana()
    {
        player_Stats.mana_Current -= 10;
    }
    
    
    public IEnumerator AttackEffect()
    {
        // Redraws the beam from the line's own origin to the aim point every 0.01 s, so it follows
        // the finger, and hides it when the attack ends.
        attack_Effect.enabled = true;

        while(player_Stats.is_Attacking == true)
        {
            attack_Effect.SetPosition(0, attack_Effect.transform.position);
            attack_Effect.SetPosition(1, Camera.main.ScreenToWorldPoint(mouse_Position));
            
            yield return new WaitForSeconds(0.01f);
        }

        attack_Effect.enabled = false;

    }
    
    /// <summary>
    /// Checks every 0.1 s for ground within 2 units below while the body is not rising.
    /// </summary>
    public IEnumerator JumpDetection()
    {
        while(player_Stats.jump_Toggle == true)
        {
            yield return new WaitForSeconds(0.1f);

            if(Physics.Raycast(transform.position, new Vector3(0, -1, 0), 2) && GetComponent<Rigidbody>().velocity.y <= 0)
            {
                player_Stats.jump_Toggle = false;

            }


        }
    }

    public IEnumerator CameraShake()
    {
        // Sends one shake every 0.1 s for as long as the attack lasts.
        if(is_Shaking == false)
        {   
            is_Shaking = true;
            
            while(player_Stats.is_Attacking == true)
            {
                camera_Main.SendMessage("CameraShake", 0.1f); 

                yield return new WaitForSeconds(0.1f);
            }
            
            is_Shaking = false;
        }
    }
    
     /// <summary>
     /// Damage numbers are parented to ui_Canvas, which Update counter-rotates, so the text stays
     /// unmirrored when the form turns.
     /// </summary>
     public void GetUIDamageInfo(string info)
    {
        //track damage info
        ui_Damage_Info = info; 
        
        //instantiate object 
        ui_Damage_Number_Spawned = (GameObject) Instantiate(ui_Damage_Number, transform.position, Quaternion.identity); 
        ui_Damage_Number_Spawned.transform.SetParent(ui_Canvas.transform);
        // Sets the position again after parenting so the text starts at the form's position.
        ui_Damage_Number_Spawned.transform.position = transform.position;
        
        ui_Damage_Number_Spawned.SendMessage("GetDamageStats", ui_Damage_Info, SendMessageOptions.DontRequireReceiver); 
    }
    
    public void GetUIStatusInfo(string info)
    {
        //track status info
        ui_Status_Info = info; 
        
        //instantiate object 
        ui_Damage_Status_Spawned = (GameObject) Instantiate(ui_Damage_Status, transform.position, Quaternion.identity); 
        ui_Damage_Status_Spawned.transform.SetParent(ui_Canvas.transform);
        ui_Damage_Status_Spawned.transform.position = transform.position;
        
        // Passes the incoming string directly, which matches the ui_Status_Info value stored
        // above.
        ui_Damage_Status_Spawned.SendMessage("GetDamageStats", info, SendMessageOptions.DontRequireReceiver); 
    }

    /// <summary>
    /// Expects "&lt;status&gt; True" or "&lt;status&gt; False"; "Ice True" plays the child
    /// Particle_System_Form_Normal_Status_Ice and grows the ice block by 0.2 every 0.1 s, from 0.1
    /// to about 2.1 in ten steps (about one second), or stops sooner if the block is deactivated.
    /// </summary>
    public IEnumerator StatusParticles(string particle_System)
    {
        if(particle_System.Contains("True"))
        {
            particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" True", string.Empty));
            particle_System_Current.GetComponent<ParticleSystem>().Play();
            if(particle_System.Contains("Ice") == true)
            {
                effect_Ice_Block.gameObject.SetActive(true);
                while(effect_Ice_Block.localScale.x < 2 && effect_Ice_Block.gameObject.activeSelf)
                {
                    effect_Ice_Block.localScale = effect_Ice_Block.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else if(particle_System.Contains("False"))
        {   
            // Stops the named status particles; for Ice it also shrinks and hides the block, which
            // ends a growth loop that is still running.
            particle_System_Current = transform.FindChild("Particle_System_Form_Normal_Status_" + particle_System.Replace(" False", string.Empty));
            particle_System_Current.GetComponent<ParticleSystem>().Stop();
            
            if(particle_System.Contains("Ice") == true)
            {
                effect_Ice_Block.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                effect_Ice_Block.gameObject.SetActive(false);
            }
            
            
        }
    }
}
