/*
 * Unlocks the "Physics Playground" achievement when the player enters this trigger, then destroys
 * the object so the achievement fires only once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Achievement_Playground : MonoBehaviour
{
	private GameInfo_Achievements player_Achievements;

	public Achievement_Playground()
	{
	}

	public virtual void Start()
	{
		player_Achievements = ((GameInfo_Achievements)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Achievements))));
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			player_Achievements.TriggerAchievement("Physics Playground");
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
