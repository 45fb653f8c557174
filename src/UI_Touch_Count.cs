/*
 * Shows the current screen touch count in this object's UI Text, refreshed every frame.
 */
using UnityEngine;

public class UI_Touch_Count : MonoBehaviour {
	void  Start (){}



	void  Update (){
	
		GetComponent<UnityEngine.UI.Text>().text = 	Input.touchCount.ToString();
	}

}
