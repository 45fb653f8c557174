/*
 * Each frame, hides the mouse-over and form info panels while the pointer is over them and shows
 * them again once it leaves. Each panel is skipped while its hidden flag on the UI_Player_Main
 * component of this object is set.
 */
using UnityEngine;

public class UI_HideOnMouseOver : MonoBehaviour
{
    private UI_Player_Main UI_PlayerMain;

    public GameObject UI_MouseOverInfo;
    public GameObject UI_FormInfo;

    void Start()
    {
        UI_PlayerMain = GetComponent<UI_Player_Main>();
    }

    void Update()
    {
        Vector2 mouse_Position = Input.mousePosition;

        if (UI_PlayerMain.UI_MouseOverInfo_Hidden == false)
        {
            // The activeSelf checks make SetActive run only when the state changes. The rect test
            // still works while the panel is inactive, which lets the panel reappear.
            if (RectTransformUtility.RectangleContainsScreenPoint(UI_MouseOverInfo.GetComponent<RectTransform>(), mouse_Position, Camera.main) && UI_MouseOverInfo.activeSelf)
            {
                UI_MouseOverInfo.SetActive(false);
            }

            else if (!RectTransformUtility.RectangleContainsScreenPoint(UI_MouseOverInfo.GetComponent<RectTransform>(), mouse_Position, Camera.main) && !UI_MouseOverInfo.activeSelf)
            {
                UI_MouseOverInfo.SetActive(true);
            }
        }

        if (UI_PlayerMain.UI_FormInfo_Hidden == false)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(UI_FormInfo.GetComponent<RectTransform>(), mouse_Position, Camera.main) && UI_FormInfo.activeSelf)
            {
                UI_FormInfo.SetActive(false);
            }

            else if (!RectTransformUtility.RectangleContainsScreenPoint(UI_FormInfo.GetComponent<RectTransform>(), mouse_Position, Camera.main) && !UI_FormInfo.activeSelf)
            {
                UI_FormInfo.SetActive(true);
            }
        }
    }
}
