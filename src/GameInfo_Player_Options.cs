/*
 * Holds the two volume settings and pushes them to the audio mixer's "Sound Effects" and "Music"
 * parameters. UpdateOptions also syncs the sliders from the stored values, while the two setters
 * store what they apply. GameMenu closes this panel and reopens the game menu.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class GameInfo_Player_Options : MonoBehaviour {

	public AudioMixer sound_Mixer;
	public GameObject UI_GameMenu;
	public UI_Player_Menu Player_Menu;
	public Slider UI_Slider_SoundEffects;
	public Slider UI_Slider_SoundMusic;

	public float sound_Effects_Volume;
	public float sound_Music_Volume;
	
	public void UpdateOptions() {
		UI_Slider_SoundEffects.value = sound_Effects_Volume;
		UI_Slider_SoundMusic.value = sound_Music_Volume;
		// The names must match parameters exposed on the mixer; otherwise SetFloat returns false
		// and changes nothing.
		sound_Mixer.SetFloat ("Sound Effects", sound_Effects_Volume);
		sound_Mixer.SetFloat ("Music", sound_Music_Volume);
	}
	
	public void SoundEffectsVolume(float volume) {
		sound_Mixer.SetFloat ("Sound Effects", volume);
		sound_Effects_Volume = volume;
	}
	public void MusicVolume(float volume) {
		sound_Mixer.SetFloat ("Music", volume);
		sound_Music_Volume = volume;
	}

	public void GameMenu() {
		Player_Menu.other_Menu_Open = false;
		this.gameObject.SetActive (false);
		UI_GameMenu.gameObject.SetActive (true);
	}

}
