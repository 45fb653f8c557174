/*
 * Spins this object about its Y axis at one degree per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu_Title_World_Movement : MonoBehaviour
{
	public virtual void Update() => transform.Rotate(new Vector3(0, 1, 0) * Time.deltaTime);
}
