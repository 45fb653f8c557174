/*
 * A fired arrow gets its damage and status strings by SendMessage from the form that spawns it. On
 * its first collision it sticks to what it hit, drops its physics, sends both strings as
 * HazardDamage, and is destroyed 10 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class Form_FireArcane_PhoenixElemental_FireArrow : MonoBehaviour
{
	private string arrow_Damage_Stats;
	private string arrow_Damage_Status;

	void Start ()
	{
		GetComponent<AudioSource> ().pitch = UnityEngine.Random.Range (0.8f, 1.1f);
	}

	void ReceiveStats (string playerStats)
	{
		arrow_Damage_Stats = playerStats;
	}

	void ReceiveStatus (string playerStatus)
	{
		arrow_Damage_Status = playerStatus;
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "Player") {
		} else if (other.transform.parent) {

			GetComponent<AudioSource> ().Play ();

			// Enemies are attached through the first child of the hit object's parent rather than
			// the collider's own parent.
			if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Enemy_Boss")
				gameObject.transform.parent = other.transform.parent.GetChild (0);
			else
				gameObject.transform.parent = other.transform.parent;
			
			Destroy (gameObject.GetComponent (typeof(Rigidbody)));
			Destroy (gameObject.GetComponent (typeof(Collider)));
		} else {
			GetComponent<AudioSource> ().Play ();

			gameObject.transform.parent = other.gameObject.transform;
			Destroy (gameObject.GetComponent (typeof(Rigidbody)));
			Destroy (gameObject.GetComponent (typeof(Collider)));
		}

		// Moving one unit along its forward axis sinks the arrow into the target.
		transform.Translate (new Vector3 (0, 0, 1));
		other.transform.gameObject.SendMessage ("HazardDamage", arrow_Damage_Stats, SendMessageOptions.DontRequireReceiver);
		other.transform.gameObject.SendMessage ("HazardDamage", arrow_Damage_Status, SendMessageOptions.DontRequireReceiver);

		Destroy (gameObject, 10);
	}
}
