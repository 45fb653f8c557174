/*
 * Points this canvas's worldCamera at the Camera on the object tagged MainCamera, looked up once
 * in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_Boss_UICanvas_Camera : MonoBehaviour
{
    private Canvas ui_Canvas;

    public Enemy_Boss_UICanvas_Camera()
    {
    }

    public virtual void Start()
    {
        this.ui_Canvas = (Canvas) this.GetComponent("Canvas");
        this.ui_Canvas.worldCamera = (Camera) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera));
    }

}
