/*
 * While a collider tagged "Player" stays in this trigger, plays a sound with a slightly varied
 * pitch and sends water damage scaled by difficulty, at most once per half second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class Enemy_Fast_FlashBoil_Attack_Steam : MonoBehaviour
{
	private GameObject gameinfo_Scripts_Holder;

	private GameInfo_Player_Stats player_Stats;

	private bool is_Attacking;

	public Enemy_Fast_FlashBoil_Attack_Steam()
	{
	}

	public virtual void Start()
	{
		gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
		player_Stats = (GameInfo_Player_Stats)gameinfo_Scripts_Holder.GetComponent(typeof(GameInfo_Player_Stats));
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player")
		{
			StartCoroutine(Attack());
		}
	}

	public virtual IEnumerator Attack()
	{
		// OnTriggerStay starts a coroutine every physics step, so this flag makes each one exit at
		// once until the 0.5 second wait ends.
		if (!is_Attacking)
		{
			is_Attacking = true;
			GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
			GetComponent<AudioSource>().Play();
			// With game_Difficulty 3 this sends "Water | 6".
			gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Water | " + (2 * player_Stats.game_Difficulty), SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.5f);
			is_Attacking = false;
		}
	}
}
