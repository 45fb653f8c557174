/*
 * A vine-whip hitbox damages and knocks back bodies with a rigidbody as they enter it, using the
 * damage values the form wrote into the shared stats, and tracks bodies already hit so one whip
 * does not strike the same body twice.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Form_Plant_VineWhip_Attack : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;
    /// <summary>
    /// Bodies hit during the current whip; emptied once after is_Attacking turns false.
    /// </summary>
    private Array last_Hit = new Array();
    private bool cleared_Array;
    private bool direction_Toggle;

    public virtual void Start()
    {
        player_Stats = ((GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
        cleared_Array = false;
        direction_Toggle = false;
    }

    public virtual void Update()
    {
        // Any trigger entry sets cleared_Array back to false, so the list is emptied in the first
        // frame after an entry while no attack runs.
        if (!player_Stats.is_Attacking && !cleared_Array)
        {
            last_Hit.Clear();
            cleared_Array = true;
        }
        if (player_Stats.ui_Button_Movement_Right)
        {
            direction_Toggle = true;
        }
        else
        {
            if (player_Stats.ui_Button_Movement_Left)
            {
                direction_Toggle = false;
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger && other.GetComponent<Rigidbody>())
        {
            // A listed body entering again is removed without damage, so a third entry during the
            // same whip hits it once more.
            if (!last_Hit.Contains(other.gameObject))
            {
                last_Hit.Add(other.gameObject);
                other.transform.gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
                // A 300-unit force along x pushes the body the way the last pressed direction
                // button points.
                if (direction_Toggle)
                {
                    ((Rigidbody) other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(300, 0, 0), ForceMode.Force);
                }
                else
                {
                    ((Rigidbody) other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(-300, 0, 0), ForceMode.Force);
                }
            }
            else
            {
                last_Hit.Remove(other.gameObject);
            }
        }
        cleared_Array = false;
    }
}
