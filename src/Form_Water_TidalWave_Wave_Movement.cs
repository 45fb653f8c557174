/*
 * Drives a tidal wave that rolls along +x while hugging the ground. It grows from flat to full
 * height, shakes the main camera while alive, shrinks after 6 seconds and is destroyed at 7. Start
 * launches the shake and grow coroutines; Update snaps the position to a downward raycast hit, and
 * FixedUpdate advances it 5 units per second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Form_Water_TidalWave_Wave_Movement : MonoBehaviour
{
	private GameObject camera_Main;

	private Vector3 scale_Grown;

	private Vector3 scale_Shrunk;

	private RaycastHit hit_Info;

	private Vector3 normal_Last_Hit;

	private float buffer_Amount;

	public virtual IEnumerator Start()
	{
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
		GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.1f);
		scale_Grown = new Vector3(0.6f, 0.6f, 0.85f);
		scale_Shrunk = new Vector3(0.6f, 0.1f, 0.85f);
		buffer_Amount = 2f;
		transform.localScale = new Vector3(0.6f, 0.1f, 0.85f);
		Destroy(gameObject, 7f);
		StartCoroutine(CameraShake());
		StartCoroutine(Grow_Wave());
		yield return new WaitForSeconds(6f);
		StartCoroutine(Shrink_Wave());
	}

	public virtual void Update()
	{
		// The probe reaches from 1 unit above the pivot to 0.5 below it; on a miss, the unbounded
		// cast drops the wave onto whatever lies beneath.
		if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), Vector3.down, out hit_Info, 1.5f))
		{
			if (hit_Info.normal.x <= normal_Last_Hit.x + buffer_Amount && hit_Info.normal.x >= normal_Last_Hit.x - buffer_Amount)
			{
				if (hit_Info.rigidbody)
				{
					return;
				}

				transform.position = hit_Info.point;
				normal_Last_Hit = hit_Info.normal;
			}
		}
		else
		{
			if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), Vector3.down, out hit_Info, Mathf.Infinity))
			{
				transform.position = hit_Info.point;
				normal_Last_Hit = hit_Info.normal;
			}
		}
	}

	public virtual IEnumerator CameraShake()
	{
		while (gameObject.activeSelf)
		{
			camera_Main.SendMessage("CameraShake", 0.1f);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void FixedUpdate()
	{
		transform.position = transform.position + new Vector3(1, 0, 0) * Time.deltaTime * 5;
	}

	public virtual IEnumerator Grow_Wave()
	{
		// At 1 unit per second the y scale moves from 0.1 to 0.6 in about 0.5 s; MoveTowards lands
		// exactly on the goal, which ends the loop.
		while (transform.localScale != scale_Grown)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale, scale_Grown, 1 * Time.deltaTime);
			yield return new WaitForSeconds(0.01f);
		}
	}

	public virtual IEnumerator Shrink_Wave()
	{
		while (transform.localScale != scale_Shrunk)
		{
			transform.localScale = Vector3.MoveTowards(transform.localScale, scale_Shrunk, 1 * Time.deltaTime);
			yield return new WaitForSeconds(0.01f);
		}
	}
}
