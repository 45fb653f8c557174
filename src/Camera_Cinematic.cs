/*
 * Pins the camera 10.25 units behind its target on z every frame; CameraShake adds two random
 * non-negative x/y nudges, and the next Update's position replaces each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Camera_Cinematic : MonoBehaviour
{
	public GameObject target;

	public virtual void Update()
	{
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 10.25f);
	}

	public virtual IEnumerator CameraShake(float shake_Amount)
	{
		int time = 0;
		while (time < 2)
		{
			transform.localPosition = transform.localPosition + new Vector3(Random.Range(0, shake_Amount), Random.Range(0, shake_Amount), 0);
			yield return new WaitForSeconds(0.01f);
			time++;
		}
	}
}
