/*
 * Turns this object every frame so its forward axis faces the player held by
 * GameInfo_Player_Stats.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_Head_Look_At : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;

    public Enemy_Head_Look_At()
    {
    }

    public virtual void Start()
    {
        this.player_Stats = (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
    }

    public virtual void Update()
    {
        // While the player reference is null, the rotation is simply left unchanged.
        if ((this.player_Stats.gameObject_Player != null))
        {
            this.transform.LookAt(this.player_Stats.gameObject_Player.transform);
        }
    }

}
