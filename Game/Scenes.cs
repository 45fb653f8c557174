// The start's scenes: what Unity's scene files would hold (see ../shared/SCENES.md), built by name.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
	public static partial class Scenes
	{
		// Build order: the index that Application.LoadLevel(int) takes.
		public static readonly string[] Names = { "Scene_Title_Screen", "Scene_Seed_Load", "Scene_World_Fire", "Scene_Seed_Save" };

		public static void Build(string name)
		{
			switch (name)
			{
				case "Scene_Title_Screen": TitleScreen(); break;
				case "Scene_Seed_Load": SeedLoad(); break;
				case "Scene_World_Fire": WorldFire(); break;
				case "Scene_Seed_Save": SeedSave(); break;
				default: throw new ArgumentException("No scene " + name);
			}
		}

		public static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.SetParent(parent.transform);
			go.SetActive(active);
			return go;
		}

		public static Text Label(GameObject parent, string name, string text = "")
		{
			Text t = Make(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		// The one mixer that Music and the options share.
		static AudioMixer Mixer => (AudioMixer)Resources.Load("Audio/Sound_Mixer");

		// Every scene holds its own "Music" and an event system.
		static void Common()
		{
			GameObject music = Make("Music");
			music.AddComponent<Music>().sound_Mixer = Mixer;
			music.AddComponent<AudioSource>();
			Make("EventSystem").AddComponent<EventSystem>();
		}

		static void TitleScreen()
		{
			Common();
			GameObject camera = MainCamera();
			camera.AddComponent<Animator>();
			camera.AddComponent<AudioSource>();

			GameObject globe = Make("Scene_World_Fire");
			globe.AddComponent<Collider>().enabled = false;
			globe.AddComponent<Light>().range = 8;
			GameObject loading = Make("Screen_Loading", active: false);
			Label(loading, "Text_Loading", "Loading...");
			globe.AddComponent<Menu_World_Selection>().screen_Loading = loading;
			GameObject label = Make("Label_World_Fire", globe);
			label.AddComponent<Menu_Text_No_Rotation>();
			Label(label, "Text", "Fire World").gameObject.SetActive(false);
			Make("Globe_World_Fire", globe).AddComponent<Menu_Title_World_Movement>();

			GameObject menu = Make("UI_Canvas_Menu_Main");
			menu.AddComponent<Canvas>();
			menu.AddComponent<AudioSource>();
			Menu_Title_Play play = menu.AddComponent<Menu_Title_Play>();
			play.worlds_Array = new[] { globe };
			play.cursor_Texture = new Texture2D { name = "Cursor" };
			Label(menu, "Text_Title", "Fire Souls");
			Make("Button_Play", menu).AddComponent<Button>();
			Make("RawImage_Title", menu).AddComponent<RawImage>();
			GameObject quick = Make("Button_Quick_Play", menu);
			quick.AddComponent<Button>();
			quick.AddComponent<Menu_Play_Quick>();

			GameObject help = Make("UI_Controls_Help", menu);
			help.AddComponent<Menu_Title_ControlsHelp>().images_Array = new Texture[] { new Texture { name = "Controls_1" }, new Texture { name = "Controls_2" }, new Texture { name = "Controls_3" } };
			Make("RawImage_Controls", help).AddComponent<RawImage>();

			GameObject utilities = Make("Utilities");
			utilities.AddComponent<Game_Framerate_Target>();
			utilities.AddComponent<Utility_Mobile_Phone_Buttons>();
			utilities.AddComponent<Utility_Bug_Report>();
			Make("Utility_Screenshot").AddComponent<Utility_Screenshot>();
		}

		static GameObject MainCamera()
		{
			GameObject camera = Make("Camera_Main", tag: "MainCamera");
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 0, -10);
			return camera;
		}

		static T Control<T>(GameObject parent, string name, bool interactable = true) where T : Selectable
		{
			T control = Make(name, parent).AddComponent<T>();
			control.interactable = interactable;
			return control;
		}

		static void SeedLoad()
		{
			Common();
			MainCamera();

			GameObject newWorld = Make("UI_Canvas_New_World");
			newWorld.AddComponent<Canvas>();
			newWorld.AddComponent<Animator>();
			GameObject panel = Make("Panel_New_World", newWorld);
			panel.AddComponent<Menu_Seed_New_World>();
			panel.AddComponent<AudioSource>();
			Control<Button>(panel, "Button_Generate_World");

			GameObject load = Make("UI_Canvas_Load_Seed");
			load.AddComponent<Canvas>();
			load.AddComponent<Menu_World_Fire_Seed_Load>();
			load.AddComponent<AudioSource>();
			Control<Button>(load, "Button_Load_World", false);
			Control<Button>(load, "Button_Delete_World", false);
			for (int slot = 1; slot <= 5; slot++) Label(Control<Button>(load, "Button_" + slot).gameObject, "Text", "Save Slot");

			GameObject difficulty = Make("UI_Canvas_Difficulty");
			difficulty.AddComponent<Canvas>().enabled = false;
			difficulty.AddComponent<Menu_Game_Difficulty>();
			difficulty.AddComponent<AudioSource>();
			Control<Toggle>(difficulty, "Toggle_Difficulty_Easy");
			Control<Toggle>(difficulty, "Toggle_Difficulty_Normal").isOn = true;
			Control<Toggle>(difficulty, "Toggle_Difficulty_Hard");
		}

		static void WorldFire()
		{
			Common();
		}

		static void SeedSave()
		{
			Common();
			MainCamera();
			GameObject save = Make("UI_Canvas_Save_Seed");
			save.AddComponent<Canvas>();
			save.AddComponent<Menu_World_Fire_Seed_Save>();
			save.AddComponent<AudioSource>();
			Control<Button>(save, "Button_Save", false);
			Label(save, "Text_Error_Text", "A name can't hold < > [ ]").enabled = false;
		}
	}
}
