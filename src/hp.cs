using UnityEngine;

public class hp : MonoBehaviour {
	void  Start (){}



	void  Update (){
	
		GetComponent<UnityEngine.UI.Text>().text = 	Input.touchCount.ToString();
	}

}
