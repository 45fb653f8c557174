using UnityEngine;


public class Utility_Sound_RandomPitch : MonoBehaviour {
	private AudioSource audio_Source;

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
		// Needs an AudioSource on the same object. The pitch is picked once, from 0.9 to 1.1,
		// before playback.
		audio_Source = GetComponent <AudioSource>();
		audio_Source.pitch = Random.Range (0.9f, 1.1f);
		audio_Source.Play ();		
	}// END of Awake function
}// END of Utility_Sound_RandomPitch class
