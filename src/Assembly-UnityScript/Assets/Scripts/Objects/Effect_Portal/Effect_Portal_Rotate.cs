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
		if (((UnityEngine.Object)((Component)this).transform.parent).name.Contains("Exit"))
			((Component)this).transform.Rotate(new Vector3(0f, 200f, 0f) * Time.deltaTime);
		else if (((UnityEngine.Object)((Component)this).transform.parent).name.Contains("Entrance"))
			((Component)this).transform.Rotate(new Vector3(0, 400f, 0f) * Time.deltaTime);
	}
}
