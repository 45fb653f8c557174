/*
 * A fire patch that burns any solid collider touching its trigger, then removes itself within ten
 * seconds.
 */
using UnityEngine;

public class Hazard_Fire : MonoBehaviour {

	// Scripts.
	GameObject gameinfo_Scripts_Holder;
	GameInfo_Player_Stats player_Stats;
	// GameObjects.
	Transform particle_System;

	public void Start () {

		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats)gameinfo_Scripts_Holder.GetComponent(typeof(GameInfo_Player_Stats));
	
		particle_System = transform.FindChild("Particle_System_Hazard_Fire");

		GetComponent<AudioSource>().pitch = Random.Range(1f, 2f);

		Destroy (gameObject, 10.0f);
	}
	
	/// <summary>
	/// Trigger colliders are skipped. With game_Difficulty 2, a non-player gets "Status|Fire|20|3",
	/// while the player's DamageSolver gets "Status Fire 2 Time 3".
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if (other.isTrigger == false){

			other.gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
			other.gameObject.SendMessage(
				"HazardDamage", 
				"Status|Fire|" + (10 * player_Stats.game_Difficulty) + "|3",
				SendMessageOptions.DontRequireReceiver);
	
			if (other.gameObject.tag == "Player"){
				gameinfo_Scripts_Holder.SendMessage(
					"DamageSolver", 
					"Status Fire " + (1 * player_Stats.game_Difficulty) + " Time 3", 
					SendMessageOptions.DontRequireReceiver);

				// Touching the player removes the fire at once; other contacts leave it three more
				// seconds.
				Destroy(gameObject);
			}

			Destroy (gameObject, 3.0f);
		}
	}
	
}
