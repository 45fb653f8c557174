/*
 * Loads an audio clip by resource name and plays it on this object's AudioSource, replacing
 * whatever clip was assigned.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Effect_Boss_Destroyed : MonoBehaviour
{
	public Effect_Boss_Destroyed()
	{
	}

	public virtual void PlaySound(string sound)
	{
		GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(sound);
		GetComponent<AudioSource>().Play();
	}
}
