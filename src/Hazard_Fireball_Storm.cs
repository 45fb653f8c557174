/*
 * Runs recurring volcano eruptions that rain fireballs from this object's position. Update starts
 * a storm once the time since level load passes the scheduled moment. The coroutine then steps
 * through rumble, eruption and fireball spawning on the assigned volcano.
 */
using UnityEngine;
using System.Collections;

public class Hazard_Fireball_Storm : MonoBehaviour {

	// GameObjects
	GameObject fireball;
	public GameObject volcano;
	AudioClip sound_Rumble;
	AudioClip sound_Erupt;
	GameObject camera_Main;
	// Others
	float next_Storm;

	public void Start () {

		fireball = (GameObject)Resources.Load("Prefabs/Worlds/World_Fire/Hazards/Hazard_Falling_Fireball");

		sound_Rumble = (AudioClip)Resources.Load("Sounds/Effects/Misc/Effect_Rumble");
		sound_Erupt = (AudioClip)Resources.Load("Sounds/Effects/Explosions/Effect_Explosion_Large_1");

		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");

		next_Storm = Random.Range (60f, 120f);
	}

	public void Update () {

		if (Time.timeSinceLevelLoad > next_Storm){
			// Run Storm Coroutine.
			StartCoroutine(FireballStorm(Random.Range(10, 20)));
			
			// The next time is counted from the previous target rather than from now, which keeps
			// storms 60 to 120 seconds apart. For example, a storm due at 90 s sets the next
			// between 150 and 210 s.
			next_Storm = next_Storm + Random.Range (60f, 120f);
		}


	}


	/// <summary>
	/// Here total is 10 to 19, since the integer Random.Range excludes its upper bound.
	/// </summary>
	public IEnumerator FireballStorm (int total) {

		// Particle Effects.
		volcano.transform.FindChild("Particle_System_Volcano_Idle").GetComponent<ParticleSystem>().Stop();

		// Rumbel sound.
		GetComponent<AudioSource>().clip = sound_Rumble;
		GetComponent<AudioSource>().Play();
		// Shake camera twenty times.
		int loop = 0;
		// Twenty shakes 0.1 seconds apart make roughly two seconds of rumble before the eruption.
		while (loop < 20){
			camera_Main.SendMessage("CameraShake", 0.2f);
			yield return new WaitForSeconds(0.1f);
			loop ++;
		}

		// Eruption start.
		volcano.GetComponent<Animator>().SetTrigger("Erupt");

		// Wait for animation display.
		yield return new WaitForSeconds(0.7f);

		// Erupt sound.
		GetComponent<AudioSource>().clip = sound_Erupt;
		GetComponent<AudioSource>().Play();
		// Start particle effects.
		camera_Main.SendMessage("CameraShake", 2f);
		volcano.transform.FindChild ("Particle_System_Volcano_Eruption").GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(1.5f);

		// Idle start.
		volcano.transform.FindChild("Particle_System_Volcano_Idle").GetComponent<ParticleSystem>().Play();

		// Fireball Spawn.
		int count = 0;
		while (count < total){
			// Instantiate fireball, wait.
			Instantiate (fireball, transform.position, transform.rotation);

			yield return new WaitForSeconds (Random.Range (0.5f, 0.7f));
			count++;
		}
	}

}
