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
		UnityEngine.Object original = Resources.Load(sound);
		GetComponent<AudioSource>().clip = (AudioClip)original;
		GetComponent<AudioSource>().Play();
	}
}
