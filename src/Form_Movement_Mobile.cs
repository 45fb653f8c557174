/*
 * Turns on-screen button presses into movement flags on the GameInfo_Player_Stats component of
 * GameInfo_Scripts_Holder, which is looked up once in Awake.
 */
using UnityEngine;

public class Form_Movement_Mobile : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;

    public void Awake()
    {
        player_Stats = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
    }

    public void ButtonMoveRight()
    {
        player_Stats.ui_Button_Movement_Right = true;
    }

    public void ButtonMoveLeft()
    {
        player_Stats.ui_Button_Movement_Left = true;
    }

    public void ButtonMoveJump()
    {
        player_Stats.ui_Button_Movement_Jump = true;
    }

    /// <summary>
    /// Clears only the left and right flags; the jump flag set by ButtonMoveJump is not touched
    /// here.
    /// </summary>
    public void ButtonReset()
    {
        player_Stats.ui_Button_Movement_Right = false;
        player_Stats.ui_Button_Movement_Left = false;
    }
}
