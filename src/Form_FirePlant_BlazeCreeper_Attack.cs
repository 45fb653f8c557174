/*
 * While the vine object is active, every half second it sphere-casts along the parent's facing and
 * sends two HazardDamage messages to each non-trigger hit that has a Rigidbody: first a fire
 * status, then the form's damage.
 */
using UnityEngine;
using System.Collections;

public class Form_FirePlant_BlazeCreeper_Attack : MonoBehaviour {
	private GameInfo_Player_Stats player_Stats;
	private RaycastHit[] hit_Array;
	public Vector3 raycast_Direction;

	public void Start() {
		player_Stats = GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
		StartCoroutine(Attack());
	}

	public void OnEnable() {
		if(player_Stats != null) StartCoroutine(Attack()); // The first time, Start starts it.
	}

	public IEnumerator Attack() {
		while(gameObject.activeSelf) {
			// The parent's right axis turns with the body, so the cast follows the facing.
			raycast_Direction = transform.parent.right;
			hit_Array = Physics.SphereCastAll(transform.position, 0.5f, raycast_Direction, 15.5f);
			for(int hit = 0; hit < hit_Array.Length; hit++) {
				// With Start's values the messages are "Status|Fire|2|5" and "Fire Plant|10".
				if(hit_Array[hit].collider.isTrigger == false && hit_Array[hit].collider.GetComponent(typeof(Rigidbody))) {
					(hit_Array[hit].transform).gameObject.SendMessage("HazardDamage", "Status|Fire|" + player_Stats.damage_Status_Amount + "|" + player_Stats.damage_Status_Time, SendMessageOptions.DontRequireReceiver);
					(hit_Array[hit].transform).gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
				} // end if
			} // end for loop
			yield return new WaitForSeconds(0.5f);
		} // end while
	} // end attack
}
