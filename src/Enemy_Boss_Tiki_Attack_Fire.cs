/*
 * Deals fire damage to the player while they stay in this trigger, sending a direct hit and a
 * three-second fire status to DamageSolver at most once every half second.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Boss_Tiki_Attack_Fire : MonoBehaviour 
{
	//GameObject and Script for GameInfo.
	GameObject gameinfo_Scripts_Holder;
	GameInfo_Player_Stats player_Stats;
	
	bool is_Burning;

	public void Start()
	{
		//Get GameInfo Components.
		gameinfo_Scripts_Holder = GameObject.Find ("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats) gameinfo_Scripts_Holder.GetComponent (typeof(GameInfo_Player_Stats));
	
	}
	
	public void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
			StartCoroutine (Burn());
		}
	}
	
	IEnumerator Burn()
	{
		// is_Burning drops overlapping calls. At difficulty 2, each tick sends "Fire | 20" and
		// "Status Fire 20 Time 3".
		if (is_Burning == false)
		{
		is_Burning = true;
		gameinfo_Scripts_Holder.SendMessage ("DamageSolver", "Fire | " + (10 * player_Stats.game_Difficulty), SendMessageOptions.DontRequireReceiver);
		gameinfo_Scripts_Holder.SendMessage ("DamageSolver", "Status Fire " + (10 * player_Stats.game_Difficulty) +" Time 3", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (0.5f);	
		is_Burning = false;
		}
	}
}
