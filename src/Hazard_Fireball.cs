/*
 * A falling fireball that, on its first collision, leaves a small explosion and a fire patch at
 * the impact point. Start gives it a random push and a looping falling sound. OnCollisionEnter
 * hands off its particle children before the fireball is destroyed.
 */
using UnityEngine;

public class Hazard_Fireball : MonoBehaviour {

	Object hazard_Fire;
	Object hazard_Explosion_Small;
	Transform particle_System_Fire;
	Transform particle_System_Explosion;
	AudioClip sound_Falling;

	public void Start () {

		hazard_Fire = Resources.Load("Prefabs/Hazards/Hazard_Fire");
		hazard_Explosion_Small = Resources.Load("Prefabs/Hazards/Hazard_Explosion_Small");

		sound_Falling = (AudioClip)Resources.Load("Sounds/Effects/Movement/Effect_Movement_Falling");

		particle_System_Fire = transform.FindChild("Particle_System_Hazard_Fireball");
		particle_System_Explosion = transform.FindChild("Particle_System_Hazard_Explosion");

		// # Initial Movement.
		GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-10, 10), Random.Range(0, -15), Random.Range(-5, 5)), ForceMode.VelocityChange);

		// # Sound.
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = sound_Falling;
		GetComponent<AudioSource>().pitch = Random.Range(0.6f, 1.0f);
		GetComponent<AudioSource>().Play ();

		// Destroy after 10 seconds.
		Destroy(gameObject, 10);
	}

	public void OnCollisionEnter(Collision other){
		
		// Explosion Effect.
		particle_System_Explosion.gameObject.SetActive(false);
		// Toggling the child off and on restarts its effect from the beginning.
		particle_System_Explosion.gameObject.SetActive(true);
		particle_System_Explosion.GetComponent<ParticleSystem>().Play ();
		particle_System_Explosion.GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.1f);
		particle_System_Explosion.GetComponent<AudioSource>().Play ();

		// Fire Effect.
		particle_System_Fire.GetComponent<ParticleSystem>().Stop();

		// Detatch Children.
		transform.DetachChildren();
		// Once detached above, the particle children outlive the fireball and let their effects
		// play out for three seconds.
		Destroy(particle_System_Fire.gameObject, 3.0f);
		Destroy(particle_System_Explosion.gameObject, 3.0f);

		// Instantiate Effects.
		Instantiate (hazard_Explosion_Small, transform.position, Quaternion.identity);
		// These two prefab instances carry the blast and burn damage; the fireball itself sends
		// none.
		Instantiate (hazard_Fire, transform.position, Quaternion.identity);

		// Destroy Falling Fireball.
		Destroy (gameObject);
	}
	
}
