/*
 * Plays a portal animation: the idle sound loops for two seconds, then the close sound plays once
 * while the scale grows toward (8, 20, 8) and shrinks back, and the object is destroyed when that
 * sound ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class World_Portal_Entrance : MonoBehaviour{
	
	AudioClip sound_Portal_Open;
	AudioClip sound_Portal_Idle;
	AudioClip sound_Portal_Close;
	
	Vector3 scale_Expanded;
	bool expand_Toggle;
	bool contract_Toggle;
	
	/// <summary>
	/// As a coroutine, Start lets Update run during the wait; the looping idle clip keeps Update's
	/// destroy check from firing until the close clip replaces it.
	/// </summary>
	public virtual IEnumerator Start(){ //World_Portal_Entrance
		sound_Portal_Open = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Open");
		sound_Portal_Idle = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Idle");
		sound_Portal_Close = (AudioClip)Resources.Load("Sounds/Effects/Portal/Portal_Close");
		
		scale_Expanded = new Vector3(8, 20, 8);
		expand_Toggle = false;
		contract_Toggle = false;
		
		transform.localScale = new Vector3(1,1,1);
		GetComponent<AudioSource>().clip = sound_Portal_Idle;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(2.0f);
		
		GetComponent<AudioSource>().volume = 0.8f;
		GetComponent<AudioSource>().clip = sound_Portal_Close;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();
		
		expand_Toggle = true;
	}
	
	public virtual void Update(){ //World_Portal_Entrance
		if (expand_Toggle == true){
			// Lerping 3 * deltaTime of the remaining distance each frame never quite reaches 8,
			// hence the 7.9 threshold.
			transform.localScale = Vector3.Lerp(transform.localScale, scale_Expanded, 3*Time.deltaTime);
			if (transform.localScale.x >= 7.9f){
				expand_Toggle = false;
				contract_Toggle = true;
			}
		}else if (contract_Toggle == true){
			transform.localScale = Vector3.Lerp(transform.localScale, scale_Expanded*-1, 3*Time.deltaTime);
			if (transform.localScale.x <= 0.1f){
				contract_Toggle = false;
			}
		}
		if (GetComponent<AudioSource>().isPlaying == false){ //If the audio source is not playing a sound...
			Destroy(gameObject); //Destroy the gameObject after playing the portal closing sound.
		}
	}
}
