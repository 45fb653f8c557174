/*
 * Lets the player collect pickups by double-tapping them. A double tap casts a ray from the camera
 * through the tap, and the first hit tagged Pickup_Element plays this object's sound, receives
 * SendStats and is destroyed. The second touch is checked only when the first touch is not a
 * double tap, and nothing is picked up while the player is immobile.
 */
using UnityEngine;

[System.Serializable]

public class Form_Element_Pickup : MonoBehaviour {
	GameInfo_Player_Stats player_Stats;

	bool is_Using;
	RaycastHit[] raycast_Hit;

	// Use this for initialization
	public virtual void Start () {
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
	}

	// Update is called once per frame
	public virtual void Update () {
		if(Input.touchCount > 0 && Input.touches[0].tapCount == 2 && !is_Using && !player_Stats.immobile) {
			is_Using = true;
			Ray raycast = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Hits within 20 units are collected. RaycastAll does not sort its results, so the
			// chosen pickup is the first in array order and not necessarily the nearest.
			raycast_Hit = Physics.RaycastAll(raycast, 20);

			for(int i = 0; i < raycast_Hit.Length; i++) {
				if(raycast_Hit[i].transform.gameObject.tag == "Pickup_Element") {
					transform.gameObject.GetComponent<AudioSource>().Play();
					raycast_Hit[i].transform.gameObject.SendMessage("SendStats");
					Destroy(raycast_Hit[i].transform.gameObject);
					break;
				}
			}
			is_Using = false;
		}
		else if(Input.touchCount > 1 && Input.touches[1].fingerId != 0 && Input.touches[1].tapCount == 2 && !is_Using && !player_Stats.immobile) {
			is_Using = true;
			Ray raycast = Camera.main.ScreenPointToRay(Input.touches[1].position);
			raycast_Hit = Physics.RaycastAll(raycast, 20);

			for(int i = 0; i < raycast_Hit.Length; i++) {
				if(raycast_Hit[i].transform.gameObject.tag == "Pickup_Element") {
					transform.gameObject.GetComponent<AudioSource>().Play();
					raycast_Hit[i].transform.gameObject.SendMessage("SendStats");
					Destroy(raycast_Hit[i].transform.gameObject);
					break;
				}
			}
			is_Using = false;
		}
	}
}
