/*
 * Switches a following object on and off by distance to the player. DetectPlayer checks every half
 * second until the player is within 15 units, then activates the object at the first child of this
 * transform's parent and hands over to FollowGameObject. That coroutine snaps this object onto the
 * follower every quarter second. Once the player is 15 units or more away, it deactivates the
 * follower and restarts detection. Both loops end when the player reference in
 * GameInfo_Player_Stats is null.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Enemy_Activity_Culling : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;

    private Transform gameObject_Following;

    private bool is_Following;

    public Enemy_Activity_Culling()
    {
    }

    public virtual void Start()
    {
        this.player_Stats = (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        this.gameObject_Following = this.transform.parent.GetChild(0).transform;
        StartCoroutine_Auto(DetectPlayer());
    }

    public virtual IEnumerator DetectPlayer()
    {
        while (!this.is_Following && this.player_Stats.gameObject_Player != null)
        {
            if (!(Vector3.Distance(this.transform.position, this.player_Stats.gameObject_Player.transform.position) > 15))
            {
                // This path has no yield: setting is_Following ends the while loop at once, so
                // only one of the two coroutines keeps looping.
                this.is_Following = true;
                this.gameObject_Following.gameObject.SetActive(true);
                this.StartCoroutine_Auto(this.FollowGameObject());
            }
            else
            {
                yield return new WaitForSeconds(0.5F);
            }
        }
    }

    public virtual IEnumerator FollowGameObject()
    {
        while (this.is_Following && this.player_Stats.gameObject_Player != null)
        {
            this.gameObject.transform.position = this.gameObject_Following.position;
            if (!(Vector3.Distance(this.transform.position, this.player_Stats.gameObject_Player.transform.position) < 15))
            {
                this.is_Following = false;
                this.gameObject_Following.gameObject.SetActive(false);
                this.StartCoroutine_Auto(this.DetectPlayer());
            }
            else
            {
                yield return new WaitForSeconds(0.25F);
            }
        }
    }

}
