/*
 * A projectile that lives at most 10 seconds and is used up by its first solid contact, or by
 * touching an enemy's trigger. Its stats string is set through UpdateProjectileStats before it
 * hits. On a hit it passes that string on: to the enemy or other object it struck as HazardDamage,
 * or, for the player, to the shared GameInfo holder as DamageSolver.
 */
using UnityEngine;
[System.Serializable]
public class Enemy_Projectile_Normal : MonoBehaviour {
	private GameObject gameinfo_Scripts_Holder;
	private Transform particle_System;
	private string projectile_Stats;
	private string projectile_Stats_Status;
	private bool using_Status_Attack;
	public Enemy_Projectile_Normal () {
	}
	
	/// <summary>
	/// The scene needs an active object named GameInfo_Scripts_Holder when Start runs, because hits
	/// on the player message it and a null holder would throw there.
	/// </summary>
	public virtual void Start () {
		gameinfo_Scripts_Holder = GameObject.Find ("GameInfo_Scripts_Holder");
		UnityEngine.Object.Destroy (gameObject, 10f);
	}
	
	public virtual void OnCollisionEnter (Collision other) {
		if (particle_System != null) {
			particle_System.GetComponent<ParticleSystem> ().Stop ();
			UnityEngine.Object.Destroy (particle_System.gameObject, 1f);
			particle_System.parent = null;
		}
		// Solid contacts: an Enemy, then the Player, then anything else is damaged and ends the
		// projectile. A trigger collider ends it only when tagged Enemy; other triggers let it fly
		// on.
		if (!other.collider.isTrigger) if (other.gameObject.tag == "Enemy") {
			if (using_Status_Attack == true) other.gameObject.SendMessage ("HazardDamage", "Status|" + projectile_Stats_Status.Replace (" ", "|") + "|3", SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage ("HazardDamage", projectile_Stats, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy (gameObject);
		} else if (other.gameObject.tag == "Player") {
			if (using_Status_Attack == true) gameinfo_Scripts_Holder.SendMessage ("DamageSolver", "Status " + projectile_Stats_Status + " Time 3", SendMessageOptions.DontRequireReceiver);
			gameinfo_Scripts_Holder.SendMessage ("DamageSolver", projectile_Stats, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy (gameObject);
		} else {
			other.gameObject.SendMessage ("HazardDamage", projectile_Stats, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy (gameObject);
		} else if (other.collider.isTrigger == true) {
			if (other.gameObject.tag == "Enemy") {
				if (using_Status_Attack == true) other.gameObject.SendMessage ("HazardDamage", "Status|" + projectile_Stats_Status.Replace (" ", "|") + "|3", SendMessageOptions.DontRequireReceiver);
				other.gameObject.SendMessage ("HazardDamage", projectile_Stats, SendMessageOptions.DontRequireReceiver);
				UnityEngine.Object.Destroy (gameObject);
			}
		}
	}
	
	/// <summary>
	/// Any "Status" in the string turns on the status attack; for "Status X 2 | Y 10" the stats
	/// become "X 2 | Y 10" and the status "X 2 Y 10", which an enemy then receives as
	/// "Status|X|2|Y|10|3".
	/// </summary>
	public virtual void UpdateProjectileStats (string stats_Info) {
		if (stats_Info.Contains ("Status")) {
			using_Status_Attack = true;
			projectile_Stats_Status = stats_Info.Replace ("Status ", string.Empty);
			projectile_Stats_Status = projectile_Stats_Status.Replace (" |", string.Empty);
			projectile_Stats = stats_Info.Replace ("Status ", string.Empty);
		} else {
			using_Status_Attack = false;
			projectile_Stats = stats_Info;
		}
	}
}
