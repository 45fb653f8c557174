using UnityEngine;


public class Utility_Mobile_Phone_Buttons : MonoBehaviour {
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
		// Any Cancel press quits at once, with no confirmation. Application.Quit does nothing in
		// the editor.
		if (Input.GetButtonDown ("Cancel")) {
			Application.Quit ();
		}
	}// END of Update function
}// END of Utility_Mobile_Phone_Buttons class
