/*
 * Pushes the rigidbody upward with hover_Power on every physics step while a downward ray finds a
 * surface within hover_Height.
 */
using UnityEngine;

[System.Serializable]

public class Form_Movement_Hover : MonoBehaviour {
	RaycastHit raycast_Hit;

	public float hover_Height;
	public float hover_Power;

	public virtual void FixedUpdate () {
		if(Physics.Raycast(transform.position, new Vector3(0, -1, 0), out raycast_Hit, hover_Height)) {
			if(!(raycast_Hit.distance >= hover_Height))
				GetComponent<Rigidbody>().AddForce(new Vector3(0, hover_Power, 0), ForceMode.Force);
		}
	}
}
