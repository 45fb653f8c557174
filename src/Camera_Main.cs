/*
 * Drives a camera that either follows the player in "Game" mode or frames a perks-menu scene in
 * "Perks" mode, chosen by the camera_Control string that ChangeTrackingTarget sets. Start reads
 * the player and world height bounds from GameInfo_Player_Stats on the object named
 * GameInfo_Scripts_Holder, so that object must exist by then. Update compares the tracked object's
 * height with those bounds to pause following, and starts the defeat coroutine when the object
 * falls too low. FixedUpdate moves the camera only while tracking_Toggle is true. Two coroutines
 * add a brief shake and fade a child sprite for a hurt effect.
 */
using UnityEngine;
using System.Collections;

//**************************************************************
//***Purpose: Smoothly follow the player                    ****
//**************************************************************
//***Use: Attach a camera to a gameobject           		   ****
//***Additional: N/A                                	   	   ****
//**************************************************************

[System.Serializable]
public class Camera_Main : MonoBehaviour
{
    //GameInfo script
    GameInfo_Player_Stats player_Stats;

    //Camera tracking
    public GameObject gameObject_Tracking;
    bool tracking_Toggle;
    Vector3 tracking_Position_Usable, tracking_Rotation_Usable;

    /// <summary>
    /// Roughly how long SmoothDamp takes to close the gap to the target; it is set to 0.25 seconds
    /// in Start.
    /// </summary>
    float camera_Smooth_Time;
    /// <summary>
    /// SmoothDamp reads and writes this through ref, so it must keep its value between fixed steps
    /// for the motion to stay smooth.
    /// </summary>
    Vector3 camera_Velocity;

    /// <summary>
    /// "Game" or "Perks" selects which branch of Update and FixedUpdate runs; any other value
    /// leaves the camera still.
    /// </summary>
    public string camera_Control;

    //Effect
    bool effect_Toggle;
    Transform effect_Current;

    //Sets up the initial position of camera
    public virtual void Start ()
    {
        player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        tracking_Toggle = true;
        gameObject_Tracking = player_Stats.gameObject_Player;
        // Z is fixed at -10 so the camera stays in front of the play plane while matching the
        // target's x and y.
        tracking_Position_Usable = new Vector3(gameObject_Tracking.transform.position.x, gameObject_Tracking.transform.position.y, -10);
        tracking_Rotation_Usable = Vector3.RotateTowards(transform.position, gameObject_Tracking.transform.localPosition, 1, 0);

        camera_Smooth_Time = 0.25f;
        camera_Velocity = Vector3.zero;
        camera_Control = "Game";
    }

    //Adjusts zoom when within perk menu
    public virtual void Update ()
    {
        if(gameObject_Tracking != null && camera_Control == "Perks")
        {
            if(Input.GetAxis("Mouse ScrollWheel") > 0) // forward
            {
                // The perks view is turned 180 degrees about Y, so lowering z moves the camera
                // toward the center; FixedUpdate then clamps the result.
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f);
            }

            if(Input.GetAxis("Mouse ScrollWheel") < 0) //backwards
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.5f);
            }
        }

        if(camera_Control == "Game" && gameObject_Tracking != null)
        {
                if (tracking_Toggle == true && gameObject_Tracking != null)
                {
                    // With world_Height_Min 0, a y of -5 or lower stops tracking. Because the
                    // toggle becomes false, PlayerDefeated is started only once per fall.
                    if (gameObject_Tracking.transform.position.y >= player_Stats.world_Height_Max + 30)
                    {
                    tracking_Toggle = false;
                    }
                    else if (gameObject_Tracking.transform.position.y <= player_Stats.world_Height_Min - 5)
                    {
                    tracking_Toggle = false;
                    StartCoroutine(player_Stats.PlayerDefeated());
                    }
                }
                else if (tracking_Toggle == false && gameObject_Tracking != null)
                {
                    // Tracking resumes only once the object is back within [min - 5, max + 30).
                    if (gameObject_Tracking.transform.position.y < player_Stats.world_Height_Max + 30)
                    {
                        if (gameObject_Tracking.transform.position.y >= player_Stats.world_Height_Min - 5)
                        {
                        tracking_Toggle = true;
                        }
                    }
                }
        }
    }

    //Moves camera towards player
    public virtual void FixedUpdate ()
    {
        if(tracking_Toggle == true && camera_Control == "Game")
        {
            // Unity's bool test on the object skips movement when the player is missing or
            // destroyed.
            if(player_Stats.gameObject_Player)
            {
                if(gameObject_Tracking == null)
                {
                    gameObject_Tracking = player_Stats.gameObject_Player;
                }
                tracking_Position_Usable = new Vector3 (gameObject_Tracking.transform.position.x, gameObject_Tracking.transform.position.y, -10);
                transform.position = Vector3.SmoothDamp (transform.position, tracking_Position_Usable, ref camera_Velocity, camera_Smooth_Time);
            }
        }
        else if(tracking_Toggle == true && camera_Control == "Perks")
        {
            if(gameObject_Tracking == null)
            {
                gameObject_Tracking = GameObject.Find("Scene_Perks_Center");
            }
            tracking_Position_Usable = new Vector3 (gameObject_Tracking.transform.position.x, gameObject_Tracking.transform.position.y, 0);

            // X and y each move at most 0.1 units per fixed step toward the center; z is handled
            // by the clamp below.
            transform.position = new Vector3
                (Mathf.MoveTowards (transform.position.x, tracking_Position_Usable.x, 0.1f),
                Mathf.MoveTowards (transform.position.y, tracking_Position_Usable.y, 0.1f),
                transform.position.z);



            // This keeps the camera between 2 and 10 units above the center's z. With the center
            // at 0, a camera at z 1.5 is pushed to 2, and one at z 12 is pulled to 10.
            if(gameObject_Tracking.transform.position.z > transform.position.z - 2)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, gameObject_Tracking.transform.position.z + 2);
            }
            else
            {
                if(gameObject_Tracking.transform.position.z < transform.position.z - 10)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, gameObject_Tracking.transform.position.z + 10);
                }
            }
        }
    }

    //change tracking object for camera
    public virtual void ChangeTrackingTarget(string target)
    {
        if(target == "Perks Menu")
        {
            camera_Control = "Perks";
            // The perks view uses a far clip plane of 100; returning to the player restores 1000.
            GetComponent<Camera>().farClipPlane = 100;
            gameObject_Tracking = GameObject.Find("Scene_Perks_Center");
            // The camera starts 5 units below and 10 units past the center, then turns to face
            // back toward it.
            transform.position = new Vector3 (gameObject_Tracking.transform.position.x, gameObject_Tracking.transform.position.y - 5, gameObject_Tracking.transform.position.z + 10);
            transform.rotation = Quaternion.Euler (0, 180, 0);
        }
        else if(target == "Player")
        {
            camera_Control = "Game";
            GetComponent<Camera>().farClipPlane = 1000;
            gameObject_Tracking = player_Stats.gameObject_Player;
            transform.position = new Vector3 (gameObject_Tracking.transform.position.x, gameObject_Tracking.transform.position.y, gameObject_Tracking.transform.position.z - 10);
            transform.rotation = Quaternion.identity;
        }
        else
        {
            // Only the target changes and camera_Control stays as it was, so in Game mode the
            // camera follows the named object.
            gameObject_Tracking = GameObject.Find(target);
        }
    }

    
    
    public virtual System.Collections.IEnumerator  CameraShake(float shake_Amount)
    {
        for(int time = 0; time < 2; time++)
        {
            // Each of the two steps adds a non-negative offset in x and y, spaced about 0.01
            // seconds apart.
            transform.position = transform.position + (new Vector3 (Random.Range(0, shake_Amount), Random.Range(0, shake_Amount), 0));
            yield return new WaitForSeconds (0.01f);
        }
    }

    public virtual System.Collections.IEnumerator  CameraEffect(string effect)
    {
        if(effect_Toggle == false)
        {
            effect_Toggle = true;
            
            if(effect == "Hurt")
            {
                effect_Current = transform.FindChild("Sprite_Camera_Effects");
                // The sprite starts dark red and fully transparent. Its alpha then rises by 0.1
                // each frame until it reaches 1, which takes about ten frames.
                effect_Current.GetComponent<Renderer>().material.color = new Color (0.7f, 0, 0, 0);
                while(effect_Current.GetComponent<Renderer>().material.color.a < 1)
                {
                    Color c = effect_Current.GetComponent<Renderer>().material.color;
                    c.a = effect_Current.GetComponent<Renderer>().material.color.a + 0.1f;
                    effect_Current.GetComponent<Renderer>().material.color = c;
                    yield return null;
                }
            }
            else if(effect == "None")
            {
                effect_Current = transform.FindChild("Sprite_Camera_Effects");
                // The current color is kept while alpha drops by 0.1 each frame until it reaches 0
                // or below.
                while(effect_Current.GetComponent<Renderer>().material.color.a> 0)
                {
                    Color c = effect_Current.GetComponent<Renderer>().material.color;
                    c.a = effect_Current.GetComponent<Renderer>().material.color.a - 0.1f;
                    effect_Current.GetComponent<Renderer>().material.color = c;
                    yield return null;
                }
            }
            
            // An effect name other than "Hurt" or "None" simply sets and clears the guard.
            effect_Toggle = false;
        }
    }

    public virtual void ResetCamera()
    {
        // Only the target is restored; camera_Control, position and clip plane are left as they
        // were.
        gameObject_Tracking = player_Stats.gameObject_Player;
    }
}
