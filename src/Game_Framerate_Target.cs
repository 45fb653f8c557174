/*
 * Caps the game's target frame rate at thirty frames per second.
 */
using UnityEngine;

public class Game_Framerate_Target : MonoBehaviour {

	public void Awake () {
		// Target Framerate to 30.
		Application.targetFrameRate = 30;
	}

}
