/*
 * Keeps one persistent music player across scene loads and applies saved volume settings to an
 * audio mixer.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class Music : MonoBehaviour {

	[System.NonSerialized]
	public static GameObject other_Music_Source;
	public UnityEngine.Audio.AudioMixer sound_Mixer;
	AudioSource music_Source;

	public void Start () {

		// The static reference outlives scene loads, so a copy arriving with a new scene destroys
		// itself and the first player keeps playing.
		if (other_Music_Source){
			Destroy(gameObject);
		} else {
			music_Source = GetComponent<AudioSource>();
			other_Music_Source = gameObject;
			DontDestroyOnLoad(gameObject);
			LoadSoundSettings();
		}

	}
	
	/// <summary>
	/// music_File is a Resources path; music_Source is set only on the kept instance in Start.
	/// </summary>
	public void ChangeMusic(string music_File){
		
		music_Source.clip = (AudioClip)Resources.Load (music_File);
		music_Source.Play();

	}

	public void LoadSoundSettings(){

		if (File.Exists(Application.persistentDataPath + "/playerOptions.dat")){
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new PlayerOptionsBinder();
			using FileStream file = File.Open(Application.persistentDataPath + "/playerOptions.dat", FileMode.Open);
			PlayerOptions data = (PlayerOptions)bf.Deserialize(file);
			file.Close();
			
			// The stored volumes go straight to the mixer's exposed parameters named "Sound
			// Effects" and "Music".
			sound_Mixer.SetFloat("Sound Effects", data.sound_Effects_Volume);
			sound_Mixer.SetFloat("Music", data.sound_Music_Volume);
			
			print ("Loaded player options...");
		}

	}

	// Only allows the game's own types to be read from the options file.
	sealed class PlayerOptionsBinder : System.Runtime.Serialization.SerializationBinder {

		public override System.Type BindToType(string assemblyName, string typeName){
			// The assembly name is ignored; an unknown type name throws, which makes Deserialize
			// fail.
			System.Type type = typeof(PlayerOptions).Assembly.GetType(typeName);
			if (type == null){
				throw new System.Runtime.Serialization.SerializationException("Unexpected type in player options: " + typeName);
			}
			return type;
		}

	}

}
