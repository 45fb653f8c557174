/*
 * Damages everything around the point where a water-burst projectile first hits, then leaves a
 * detached splash behind. OnEnable copies the current damage_Amount from the shared stats, and the
 * projectile expires after 5 s if it hits nothing.
 */
using UnityEngine;

public class Form_Water_WaterBurst_Projectile : MonoBehaviour
{
	private GameInfo_Player_Stats player_Stats;

	private int projectile_Damage;

	private Collider[] collider_Array;

	public GameObject particle_System;

	private AudioSource sound_Source;

	public virtual void OnEnable()
	{
		player_Stats = ((GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
		projectile_Damage = player_Stats.damage_Amount;
	}

	public virtual void Start()
	{
		Destroy(gameObject, 5f);
		sound_Source = GetComponent<AudioSource>();
		sound_Source.pitch = Random.Range(0.8f, 1.1f);
	}

	public virtual void OnDrawGizmos()
	{
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		collider_Array = Physics.OverlapSphere(transform.position, 2f);
		for (int i = 0; i < collider_Array.Length; i++)
		{
			if (collider_Array[i].GetComponent<Rigidbody>() && !collider_Array[i].isTrigger)
			{
				if (collider_Array[i].GetComponent<Rigidbody>().tag != "Player")
				{
					// Each non-trigger rigidbody collider within 2 units that is not tagged Player
					// gets one message, such as 'Water Normal|30'.
					collider_Array[i].gameObject.SendMessage("HazardDamage", "Water Normal" + "|" + projectile_Damage, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		particle_System.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.1f);
		particle_System.GetComponent<AudioSource>().Play();
		// Toggling the child restarts it; detaching it below keeps it alive after this object is
		// destroyed, under its own 3 s timer.
		particle_System.gameObject.SetActive(false);
		particle_System.gameObject.SetActive(true);
		particle_System.GetComponent<ParticleSystem>().Play();
		Destroy(particle_System, 3);
		particle_System.transform.parent = null;
		Destroy(gameObject);
	}
}
