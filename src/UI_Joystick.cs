using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

public class UI_Joystick : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;							// Reference to Player's stats script

	private GameObject joystick_Thumb;										// Joystick's "Thumb" gameobject
	private RectTransform joystick_Thumb_Rect, rect_Transform;				// Joystick's "Thumb" and base transform

	private Vector2 touch_Pos;												// Position touched on screen
	private Vector2 local_Rect_Pos;											// Local rectangle (joystick's base)

	private bool cooldown_Jump;												// Jumping cooldown

	void Awake () {
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		joystick_Thumb = transform.FindChild("Joystick_Thumb").gameObject;
		joystick_Thumb_Rect = joystick_Thumb.GetComponent<RectTransform>();
		rect_Transform = GetComponent<RectTransform>();
	}

	void Update () {
		if(Input.touchCount >= 1) {					// If no.of touches on screen > 0, do fancy shit
			touch_Pos = Input.GetTouch(0).position;		// Get position of touch
			// Picks the first touch that lies inside the base. If none does, touch_Pos ends on the
			// last touch and the check below fails.
			for(int i = 1; i < Input.touchCount && !RectTransformUtility.RectangleContainsScreenPoint(rect_Transform, touch_Pos, Camera.main); i++)
				touch_Pos = Input.GetTouch(i).position;	// Or of the next finger, while this one is outside joystick's base
			if(RectTransformUtility.RectangleContainsScreenPoint(rect_Transform, touch_Pos, Camera.main)) {		// Check if touch is within joystick's base range
				RectTransformUtility.ScreenPointToLocalPointInRectangle(rect_Transform, touch_Pos, Camera.main, out local_Rect_Pos);
				joystick_Thumb_Rect.anchoredPosition = local_Rect_Pos;				// Transform joystick's "Thumb" to follow touch pos (lies within joystick's base)

				// When x is exactly 0, the previous left and right flags are left as they were.
				if(joystick_Thumb_Rect.anchoredPosition.x > 0) {					// Set bools of given thumb's pos, pseudo-boolean "fake buttons"
					player_Stats.ui_Button_Movement_Left = false;
					player_Stats.ui_Button_Movement_Right = true;
				}
				else if(joystick_Thumb_Rect.anchoredPosition.x < 0) {
					player_Stats.ui_Button_Movement_Right = false;
					player_Stats.ui_Button_Movement_Left = true;
				}

				// A jump needs the thumb more than 25 local units above centre, no cooldown, and
				// jump_Toggle false. ui_Button_Movement_Jump is set here but never cleared here.
				if(!cooldown_Jump)
					if(joystick_Thumb_Rect.anchoredPosition.y > 25 && !player_Stats.jump_Toggle) {
						// The coroutine sets cooldown_Jump before its first yield, so the block
						// starts this frame and lasts 0.25 s of scaled time.
						StartCoroutine(JumpCooldown());
						player_Stats.ui_Button_Movement_Jump = true;
					}
			}
			else {												// If touch not detected within joystick's base, reset thumb's pos, reset bools
				joystick_Thumb_Rect.anchoredPosition = Vector2.zero;
				player_Stats.ui_Button_Movement_Right = false;
				player_Stats.ui_Button_Movement_Left = false;
			}
		}
		else {												// If there is no touch, reset thumb's pos, reset bools
			joystick_Thumb_Rect.anchoredPosition = Vector2.zero;
			player_Stats.ui_Button_Movement_Right = false;
			player_Stats.ui_Button_Movement_Left = false;
		}
	}

	// Cooldown of jumping
	public virtual IEnumerator JumpCooldown() {
		// Guards against a second start while a cooldown is already running.
		if(!cooldown_Jump) {
			cooldown_Jump = true;
			yield return new WaitForSeconds(0.25f);
			cooldown_Jump = false;
		}
	}
}
