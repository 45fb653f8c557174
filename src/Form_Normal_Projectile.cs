/*
 * Normal-form projectile that lives at most 5 seconds. On its first collision it sends
 * HazardDamage with a "type|amount" string, plays its impact particles and sound, and destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]

public class Form_Normal_Projectile : MonoBehaviour {
	GameInfo_Player_Stats player_Stats;

	int projectile_Damage;
	public GameObject particle_System;

	public virtual void OnEnable () {
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		// Snapshots the current damage at spawn, so 30 is sent as "Normal Normal|30".
		projectile_Damage = player_Stats.damage_Amount;
	}

	// Use this for initialization
	public virtual void Start () {
		Destroy(gameObject, 5.0f);
		GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.1f);
	}

	public virtual void OnCollisionEnter (Collision other) {
		other.gameObject.SendMessage("HazardDamage", "Normal Normal" + "|" + projectile_Damage, SendMessageOptions.DontRequireReceiver);

		particle_System.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.1f);

		particle_System.GetComponent<AudioSource>().Play();
		particle_System.GetComponent<ParticleSystem>().Play();
		
		Destroy(particle_System, 3);
		// Detaches the impact effect so it outlives this object's destruction and is removed 3
		// seconds later.
		particle_System.transform.parent = null;

		Destroy(gameObject);
	}
}
