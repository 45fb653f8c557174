/*
 * Sometimes drops a few rocks when the player walks into this trigger.
 */
using UnityEngine;
using System.Collections;

public class Hazard_Landslide : MonoBehaviour {

	GameObject rock;
	GameObject rock_Spawned;
	int amount_Rocks;
	float next_Landslide;

	public void Start () {
		rock = (GameObject)Resources.Load ("Prefabs/Hazards/Hazard_Rock");
	}

	public void OnTriggerEnter(Collider other){
		if (other.isTrigger == false && other.gameObject.tag == "Player"){
			// Rounding a value from 0 to 3 gives 1 only for 0.5 up to 1.5, so about one entry in
			// three starts a slide of 1 to 5 rocks.
			if (Mathf.Round (Random.Range (0f, 3f)) == 1){
				amount_Rocks = (int)(Mathf.Round (Random.Range (1f, 5f)));
				StartCoroutine(LandSlide());
			}
		}
	}

	IEnumerator LandSlide(){
		while (amount_Rocks > 0){
			float rock_Scale = Mathf.Round (Random.Range (1f, 3f));

			// Instantiate rock prefab.
			rock_Spawned = (GameObject)Instantiate (rock, transform.position + new Vector3(25, 15, 0), transform.rotation);
			// The scale rounds to 1, 2 or 3.
			rock_Spawned.transform.localScale = new Vector3(rock_Scale , rock_Scale, rock_Scale);

			amount_Rocks --;
			yield return new WaitForSeconds (Random.Range (0.75f, 1.5f));
		}
	}
}
