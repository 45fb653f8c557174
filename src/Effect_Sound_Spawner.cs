/*
 * Plays the element spawner clip once at a random pitch between 0.8 and 1.2, then destroys this
 * object after the clip's length. Any other sound name is ignored.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Effect_Sound_Spawner : MonoBehaviour
{
	private AudioSource sound_Source;

	public AudioClip sound_ElementSpawner;

	public Effect_Sound_Spawner()
	{
	}

	public virtual void OnEnable()
	{
		sound_Source = GetComponent<AudioSource>();
	}

	public virtual void PlaySound(string sound)
	{
		if (sound == "Element Spawner")
		{
			sound_Source.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
			sound_Source.PlayOneShot(sound_ElementSpawner, 1f);
			UnityEngine.Object.Destroy(gameObject, sound_ElementSpawner.length);
		}
	}
}
