using UnityEngine;

using System.Collections;

/// <summary>
/// Keeps an arrow 5 units to the player's left or right that faces the target, and makes it pulse
/// in size.
/// </summary>
public class Guide_Arrow : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;

	/// <summary>
	/// Stays at (0,0,0) until SetTarget is called, but Update aims at it every frame regardless.
	/// </summary>
	private Vector3 target;

	/*Awake function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/awake-function
		
		Called only once during the lifetime of the script instance.
		Awake is always called before any Start functions.
		This allows you to order initialization of scripts.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			n/a
	*/
	public virtual void Awake() {
		player_Stats = (GameInfo_Player_Stats) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		StartCoroutine (SizePulse ());
	}// END of Awake function

	/*Update function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/update-function
		
		Update is called every frame, if the MonoBehaviour is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			n/a
	*/
	public virtual void Update() {
		this.transform.LookAt (target);
		// The arrow goes on whichever side of the player the target lies along x; an equal x puts
		// it on the player.
		if (target.x < player_Stats.gameObject_Player.transform.position.x) {
			this.transform.position = player_Stats.gameObject_Player.transform.position + new Vector3 (-5f, 0f, 0f);
		} else if (target.x > player_Stats.gameObject_Player.transform.position.x) {
			this.transform.position = player_Stats.gameObject_Player.transform.position + new Vector3 (5f, 0f, 0f);
		} else {
			this.transform.position = player_Stats.gameObject_Player.transform.position;
		}
	}// END of Update function

	/*SetTarget function:
		
		Parameters:
			target_Set: Vector3

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual void SetTarget(Vector3 target_Set) {
		target = target_Set;
	}// END of SetTarget function

	/*SizePulse function:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			n/a
	*/
	public virtual IEnumerator SizePulse() {
		bool size_Toggle = false;

		// A destroyed Unity object compares as false, so the pulse ends with the GameObject.
		while (this.gameObject) {
			if (size_Toggle == false) {
				// Scale moves by 0.05 per frame between 0 and 0.5, about 10 frames each way from
				// 0. The >= and <= tests let float drift still turn the pulse.
				this.transform.localScale = this.transform.localScale + new Vector3 (0.05f, 0.05f, 0.05f);
				if (this.transform.localScale.x >= 0.5f) {
					size_Toggle = true;
				}
			} else if (size_Toggle == true) {
				this.transform.localScale = this.transform.localScale - new Vector3 (0.05f, 0.05f, 0.05f);
				if (this.transform.localScale.x <= 0.0f) {
					size_Toggle = false;
				}
			}

			yield return null;
		}
	}// END of SizePulse function
}// END of Guide_Arrow class
