/*
 * Spins a portal piece about its vertical axis each frame: 200 degrees per second if its parent's
 * name contains "Exit", otherwise 400 if it contains "Entrance".
 */
using System;
using UnityEngine;

[System.Serializable]
public class Effect_Portal_Rotate : MonoBehaviour
{
	public Effect_Portal_Rotate()
	{
	}

	public virtual void Update()
	{
		if (transform.parent.name.Contains("Exit"))
			transform.Rotate(new Vector3(0f, 200f, 0f) * Time.deltaTime);
		else if (transform.parent.name.Contains("Entrance"))
			transform.Rotate(new Vector3(0, 400f, 0f) * Time.deltaTime);
	}
}
