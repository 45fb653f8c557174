using UnityEngine;

using System.IO;

public class Utility_Screenshot : MonoBehaviour {
	private string fileName;
	private int fileNumber;
	private int screenshot_Scale;

	/*Start function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/start-function
		
		Called before the first frame update only if the script instance is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			When placed on asset(s), make sure the asset(s) are either an active or in an active GameObject! If it
			is not, start will not be run until it is active. Good way to think of it is that the asset is asleep
			and start is the "morning routine", so it won't perform its start function until it is "awake"
	*/
	public virtual void Start() {
		// The object persists across scenes, so the hotkey and the counter work in every scene.
		DontDestroyOnLoad (this.gameObject);
		// A scale of 1 captures at native resolution; larger values multiply the size.
		screenshot_Scale = 1;
	}// END of Start function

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
		if (Input.GetButtonDown ("Screenshot")) {
			// The name is month-day-year plus a counter, e.g. month 3 and day 7 give "/3-7-<year>
			// 0.png".
			fileName = "/" + System.DateTime.Now.Month.ToString () + "-" + System.DateTime.Now.Day.ToString () + "-" + System.DateTime.Now.Year.ToString () + " " + fileNumber.ToString () + ".png";
			// The counter advances until a free name is found, so an existing screenshot is never
			// overwritten. fileNumber keeps its value between presses.
			while (File.Exists (Application.persistentDataPath + fileName)) {
				fileNumber++;
				fileName = "/" + System.DateTime.Now.Month.ToString () + "-" + System.DateTime.Now.Day.ToString () + "-" + System.DateTime.Now.Year.ToString () + " " + fileNumber.ToString () + ".png";
			}
			Application.CaptureScreenshot (Application.persistentDataPath + fileName, screenshot_Scale);
		}
	}// END of Update function
}// END of Utility_Screenshot class
