/*
 * Spawns a fire-world boss chosen by a seed digit, plays its intro cinematic when the player
 * enters this object's trigger, and opens an exit portal once the boss is gone. ManualStart must
 * run first: it caches the shared game-info components from the holder object, creates the boss
 * and finds its cinematic camera, and OnTriggerEnter and Update both read these. The trigger
 * coroutine hides the player during the intro, then rebuilds the player in its current combo form
 * and re-applies perks. Update switches the music to the looping boss track once the intro track
 * ends, and reacts when the boss is destroyed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class World_Gen_Fire_Boss_Spawn : MonoBehaviour {

	private World_Generator_Fire world_Gen_Fire;
	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Element_Perks;
	private GameObject music;

	private GameObject gameObject_Boss;
	private Transform gameObject_Camera;

	public string world_Seed;
	private int world_Seed_Index;

	private bool portal_Spawned;

	private UnityEngine.Object[] boss_Prefabs;
	
	private Vector3 player_Last_Position;

	public virtual void ManualStart (int random_Index) {
		world_Gen_Fire = (World_Generator_Fire)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(World_Generator_Fire));
		player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats));
		player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Lvls_Perks));
		player_Elements_Combos = (GameInfo_Elements_Combos)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos));
		player_Element_Perks = (GameInfo_Player_Element_Perks)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Element_Perks));
		world_Seed = world_Gen_Fire.world_Seed;
		world_Seed_Index = random_Index;

		// An index past the end of the seed wraps to 0 rather than reading out of range.
		if (world_Seed_Index > (world_Seed.Length-1)) {
			world_Seed_Index = 0;
		}

		boss_Prefabs = Resources.LoadAll("Prefabs/Worlds/World_Fire/Enemies_Bosses");

		// Each seed character must be a decimal digit, because int.Parse throws otherwise. A digit
		// with no matching prefab falls back to prefab 0: with seed "37" and index 1 the digit is
		// 7, so if three bosses are loaded, prefab 0 is used.
		if (int.Parse(world_Seed[world_Seed_Index].ToString()) > (boss_Prefabs.Length-1)) {
			gameObject_Boss = (GameObject)Instantiate(boss_Prefabs[0], 										transform.localPosition + new Vector3(10, 10, 0), Quaternion.identity);
		}
		else {
			gameObject_Boss = (GameObject)Instantiate(boss_Prefabs[int.Parse(world_Seed[world_Seed_Index].ToString())], 																transform.localPosition + new Vector3(10, 10, 0), Quaternion.identity);
		}

		// The camera is found under the boss's first child, the same child whose active state
		// OnTriggerEnter checks to tell whether the intro has already run.
		gameObject_Camera = gameObject_Boss.transform.GetChild (0).FindChild ("Camera_Cinematic_Boss");
		music = GameObject.Find ("Music");
	}

	IEnumerator OnTriggerEnter (Collider other) {
		// Once the intro activates the boss's first child, this check fails, so later entries do
		// nothing while that child stays active.
		if (other.tag == "Player" && !gameObject_Boss.transform.GetChild (0).gameObject.activeSelf) {

		music.SendMessage ("ChangeMusic", "Sounds/Music/World/Fire/Music_World_Fire_BossTheme", SendMessageOptions.DontRequireReceiver);
		// Looping is turned off so that Update can tell when the intro theme has finished and
		// switch to the loop track.
		music.GetComponent<AudioSource>().loop = false;

		player_Stats.gameObject_Player.SetActive (false);

		gameObject_Boss.transform.GetChild (0).gameObject.SetActive (true);
		gameObject_Boss.transform.GetChild (0).gameObject.SendMessage ("BossIntroduction", "", SendMessageOptions.DontRequireReceiver);

		gameObject_Camera.gameObject.SetActive (true);
		((Animator)gameObject_Camera.GetComponent (typeof(Animator))).SetTrigger ("Start");

		// After the 7-second cinematic, the player is replaced by a new instance of the current
		// combo at its last position, with FakeSwitchForm called before and after.
		yield return new WaitForSeconds (7.0f);

		player_Last_Position = player_Stats.gameObject_Player.transform.position;
		player_Elements_Combos.FakeSwitchForm ();
		Destroy (player_Stats.gameObject_Player);
		Instantiate (player_Elements_Combos.combo, player_Last_Position, Quaternion.identity);
		player_Elements_Combos.FakeSwitchForm ();

		// Element perks are applied only for element sets 1 and 2; any other value skips them.
		if (player_Elements_Combos.element_Set == 1) {
			StartCoroutine (player_Element_Perks.ActivatePerks(1));
		}
		else if (player_Elements_Combos.element_Set == 2) {
			StartCoroutine (player_Element_Perks.ActivatePerks(2));
		}

		StartCoroutine (player_Lvls_Perks.ActivatePerks ());
		}
	}

	public virtual  void  Update (){
		// Unity treats a destroyed boss as null here, and portal_Spawned makes sure the portal, 4
		// units above this object, is spawned only once.
		if (gameObject_Boss == null && !portal_Spawned) {
			music.GetComponent<AudioSource>().Stop ();
			music.GetComponent<AudioSource>().loop = true;

			portal_Spawned = true;
			Instantiate (Resources.Load ("Prefabs/Worlds/Portal_World_Exit"), 
			             new Vector3 (transform.position.x, transform.position.y + 4, 0), Quaternion.identity);
		}

		if (gameObject_Boss != null && !music.GetComponent<AudioSource>().isPlaying) {
			music.SendMessage ("ChangeMusic", "Sounds/Music/World/Fire/Music_World_Fire_BossTheme_Loop", SendMessageOptions.DontRequireReceiver);
			music.GetComponent<AudioSource>().loop = true;
		}
	}

}
