/*
 * When ShowInfo is called, sends the text of this object's Text_Enemy_Info child to the
 * SetTextMouseOver handler of the UI_Canvas_Player object; no error is raised if nothing receives
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Enemy_Mouse_Over : MonoBehaviour
{
    private GameObject player_UI;
    private Text ui_Text_Info;

    void Start()
    {
        player_UI = GameObject.Find("UI_Canvas_Player");
        ui_Text_Info = transform.FindChild("Text_Enemy_Info").GetComponent(typeof(Text)) as Text;
    }

    public void ShowInfo()
    {
        player_UI.SendMessage("SetTextMouseOver", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
    }
}
