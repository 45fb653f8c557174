using UnityEngine;

/// <summary>
/// Runs once on spawn, applies effects to everything within radius 2, then destroys itself.
/// </summary>
public class Hazard_Explosion_Small : MonoBehaviour {

	// Scripts.
	GameObject gameinfo_Scripts_Holder;
	/// <summary>
	/// Damage is 10 × game_Difficulty, e.g. difficulty 2 sends "Explosive|20".
	/// </summary>
	GameInfo_Player_Stats player_Stats;
	// GameObjects.
	GameObject camera_Main;
	Collider[] collider_Array;
	// Others.
	bool is_Exploding = false;

	public void Start () {

		// The scene must hold GameInfo_Scripts_Holder and a MainCamera-tagged object, or Start
		// throws.
		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats)gameinfo_Scripts_Holder.GetComponent (typeof(GameInfo_Player_Stats));
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");

		camera_Main.SendMessage("CameraShake", 0.5f);

		// Find colliders around new explosion position.
		collider_Array = Physics.OverlapSphere(transform.position, 2);
		// For each collider, set aflame, send damage and explosion force.
		for (int loop = 0; loop < collider_Array.Length; loop++) {
			// Every collider gets fire, triggers included; damage and force need a non-trigger
			// Rigidbody.
			collider_Array[loop].gameObject.SendMessage("StatusParticles", "Fire", SendMessageOptions.DontRequireReceiver);
			// If collider has a RigidBody.
			if (collider_Array[loop].GetComponent<Rigidbody>() != null && collider_Array[loop].isTrigger == false){				
				// Hazard damage and explosion force.
				collider_Array[loop].gameObject.SendMessage(
					"HazardDamage", 
				                                            "Explosive|" + (10 * player_Stats.game_Difficulty), 
				                                            SendMessageOptions.DontRequireReceiver);
				// Radius 2 matches the search sphere, so the push fades toward its edge.
				collider_Array[loop].GetComponent<Rigidbody>().AddExplosionForce(
					8, 
					transform.position, 
					2, 
					0,
					ForceMode.Impulse
				                                                                 );
				
				// If the collider is the player.
				if (collider_Array[loop].gameObject.tag == "Player"){
					// Send script a request to deal damage.
					gameinfo_Scripts_Holder.SendMessage(
						"DamageSolver", 
						"Explosive|" + (10 * player_Stats.game_Difficulty), 
						SendMessageOptions.DontRequireReceiver);
				}
				
			}
		}

		// Destroy self.
		Destroy (gameObject);
		
	}
	
}
