/*
 * Passes the text of the child Text_Element_Info to SetTextMouseOver on the player canvas.
 * ShowInfo relies on Start having cached both references first.
 */
using UnityEngine;


using UnityEngine.UI;

public class UI_Element_Mouse_Over : MonoBehaviour {
	private GameObject player_UI;
	private Text ui_Text_Info;

	void Start () {
		player_UI = GameObject.Find("UI_Canvas_Player");
		ui_Text_Info = (Text)transform.FindChild("Text_Element_Info").GetComponent(typeof(Text));
	}

	public virtual void ShowInfo() {
		player_UI.SendMessage("SetTextMouseOver", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
	}
}
