/*
 * Plays a fire particle effect on a decoration for five seconds when the decoration is hit by the
 * player or a player projectile and the player's damage type contains "Fire". Start caches the
 * shared player stats from the holder object. Collisions read the attack flag and damage type from
 * those stats. The coroutine's running flag stops hits that land while the effect is playing from
 * starting it again.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Deco_Status_Effects : MonoBehaviour
{
	private Transform particle_System_Current;

	private GameInfo_Player_Stats player_Stats;

	private bool particle_System_Running;

	public Deco_Status_Effects()
	{
	}

	public virtual void Start()
	{
		player_Stats = ((GameInfo_Player_Stats)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats))));
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Touching the decoration without attacking does nothing. Projectiles trigger the
			// effect whether or not the attack flag is set.
			if (player_Stats.is_Attacking == true)
				StartCoroutine(StatusParticles(player_Stats.damage_Type));
		}
		else if (other.gameObject.tag == "Projectile_Player")
			StartCoroutine(StatusParticles(player_Stats.damage_Type));
	}

	public virtual IEnumerator StatusParticles(string particle_System)
	{
		if (!particle_System_Running && particle_System.Contains("Fire"))
		{
			particle_System_Running = true;
			particle_System_Current = transform.FindChild("Particle_System_Status_Fire");
			particle_System_Current.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(5f);
			particle_System_Current.GetComponent<ParticleSystem>().Stop();
			particle_System_Running = false;
		}
	}
}
