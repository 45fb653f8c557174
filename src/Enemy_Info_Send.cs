/*
 * Shows this UI element's child text in the player UI when a touch lands inside its rectangle,
 * sending it by SendMessage to SetTextMouseOver on UI_Canvas_Player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Enemy_Info_Send : MonoBehaviour
{
    private GameObject player_UI;

    private RectTransform rect_Transform;

    private Vector2 touch_Pos;

    public Enemy_Info_Send()
    {
    }

    public virtual void Awake()
    {
        this.player_UI = GameObject.Find("UI_Canvas_Player");
        this.rect_Transform = this.GetComponent(typeof(RectTransform)) as RectTransform;
    }

    public virtual void Update()
    {
        // With one touch, the first touch is tested; with two, only the second (index 1) is
        // tested; three or more touches send nothing. DontRequireReceiver keeps a missing handler
        // from logging an error.
        if ((Input.touchCount == 1))
        {
            this.touch_Pos = Input.GetTouch(0).position;
            if (RectTransformUtility.RectangleContainsScreenPoint(this.rect_Transform, this.touch_Pos, Camera.main))
            {
                this.player_UI.SendMessage("SetTextMouseOver", (this.GetComponentInChildren(typeof(Text)) as Text).text, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if ((Input.touchCount == 2))
            {
                this.touch_Pos = Input.GetTouch(1).position;
                if (RectTransformUtility.RectangleContainsScreenPoint(this.rect_Transform, this.touch_Pos, Camera.main))
                {
                    this.player_UI.SendMessage("SetTextMouseOver", (this.GetComponentInChildren(typeof(Text)) as Text).text, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

}
