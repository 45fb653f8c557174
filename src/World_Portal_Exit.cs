using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class World_Portal_Exit : MonoBehaviour {

	private GameInfo_Player_Stats player_Stats;
	private AudioClip sound_Portal_Open;
	private AudioClip sound_Portal_Idle;
	private AudioClip sound_Portal_Close;
	private Vector3 scale_Expanded;
	private bool expand_Toggle;
	private bool contract_Toggle;

	/// <summary>
	/// Runs as a coroutine: the open sound plays once for 2 seconds, then the idle sound loops and
	/// expansion begins.
	/// </summary>
	public IEnumerator Start () {

		// Assign player stats script
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		
		// Spawn guide arrow for the portal
		GameObject effect_Arrow = (GameObject)Instantiate(Resources.Load("Prefabs/Worlds/Guide_Arrow"), transform.position, Quaternion.identity);
		// DontRequireReceiver avoids an error if the arrow has no SetTarget handler.
		effect_Arrow.SendMessage("SetTarget", transform.position, SendMessageOptions.DontRequireReceiver);

		// Load sounds
		sound_Portal_Open = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Open");
		sound_Portal_Idle = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Idle");
		sound_Portal_Close = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Close");

		// Set scale for expanded form
		scale_Expanded = new Vector3(15, 8, 8);

		// Setup toggles
		expand_Toggle = false;
		contract_Toggle = false;

		// Reset scale
		transform.localScale = new Vector3(1, 1, 1);

		// Play open sound
		GetComponent<AudioSource>().clip = sound_Portal_Open;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(2);

		// Play idle sound
		GetComponent<AudioSource>().clip = sound_Portal_Idle;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();

		// Start expanding
		expand_Toggle = true;
	}

	public IEnumerator OnTriggerEnter (Collider other) {

		// If the Player enters, shrink portal, then take them back to Base
		if (other.tag == "Player") {

			// Only objects tagged Player start the close, and the scene loads about 2.25 seconds
			// after entry.
			yield return new WaitForSeconds (0.25f);

			// Disable player
			player_Stats.gameObject_Player.SetActive(false);

			// Play close sound
			GetComponent<AudioSource>().clip = sound_Portal_Close;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();

			// Start contracting
			contract_Toggle = true;

			// Wait couple seconds for sound and player animation
			yield return new WaitForSeconds(2); 

			// Go to the base
			Application.LoadLevel("Scene_Seed_Save");

			// Destory the portal
			Destroy (gameObject);
		}
	}

	public void Update () {

		// Expansion takes priority, so if the player enters before the portal is fully open,
		// contraction only starts once y reaches 7.9. Lerp only approaches its target, so
		// expansion stops just under 8, and contraction aims past zero at (-15, -8, -8) so y drops
		// below 0.1 in finite time.
		if (expand_Toggle == true) {

			// Slowly expand portal
			transform.localScale = Vector3.Lerp (transform.localScale, scale_Expanded, 3 * Time.deltaTime);

			// Stop expanding if scale is large enough
			if (transform.localScale.y >= 7.9f)
				expand_Toggle = false;
		}

		else if (contract_Toggle == true) {

			// Slowly contract portal
			transform.localScale = Vector3.Lerp (transform.localScale, scale_Expanded * -1, 3 * Time.deltaTime);

			// Stop contracting if scale is small enough
			if (transform.localScale.y <= 0.1f)
				contract_Toggle = false;
		}
	}
}
