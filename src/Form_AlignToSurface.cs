/*
 * Tilts this object to match the ground beneath it by casting two rays straight down and averaging
 * the surface normals. It also flips the child body to face the last horizontal input direction.
 * Update calls DualRaycast first, so the rotation uses this frame's normal.
 */
using UnityEngine;

[System.Serializable]

public class Form_AlignToSurface : MonoBehaviour {
	public Transform form_Body;

	public Transform raycast_Position_1;
	public Transform raycast_Position_2;

	RaycastHit hit_Info_1;
	RaycastHit hit_Info_2;

	public Vector3 hit_Average;
	float height_Average;

	/// <summary>
	/// True after turning the body to face left, false when facing right.
	/// </summary>
	bool direction_Toggle;

	// Use this for initialization
	public virtual void Start () {
		direction_Toggle = false;
	}

	// Update is called once per frame
	public virtual void Update () {
		DualRaycast();

		// Rotates world up onto the averaged normal, so flat ground gives no tilt.
		transform.rotation = Quaternion.FromToRotation(Vector3.up, hit_Average);

		if(Input.GetAxis("Horizontal") == 1 && direction_Toggle == true) {
			form_Body.localRotation = Quaternion.identity;
			direction_Toggle = false;
		}
		else if(Input.GetAxis("Horizontal") == -1 && direction_Toggle == false) {
			form_Body.localRotation = Quaternion.Euler(0, -180.0f, 0);
			direction_Toggle = true;
		}
	}

	public virtual void DualRaycast () {
		if(Physics.Raycast(raycast_Position_1.position, new Vector3(0, -1, 0), out hit_Info_1, 10) &&
			hit_Info_1.transform.gameObject != gameObject) {
			// Only normals with y above 0.7 count as ground, so steep walls are skipped.
			if(hit_Info_1.normal.y > 0.7f)
				hit_Average = hit_Info_1.normal;

			if(!hit_Info_1.collider.isTrigger)
				height_Average = hit_Info_1.point.y;
		}

		if(Physics.Raycast(raycast_Position_2.position, new Vector3(0, -1, 0), out hit_Info_2, 10) &&
			hit_Info_2.transform.gameObject != gameObject)
			if(hit_Info_2.normal.y > 0.7f)
				hit_Average += hit_Info_2.normal;

		// Two flat hits give (0,1,0)+(0,1,0)=(0,2,0), which halves back to (0,1,0).
		hit_Average /= 2;
	}
}
