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

		/// <summary>
		/// The four cases match Names one for one. Any other name throws ArgumentException rather
		/// than giving an empty scene. Build only adds objects; it clears nothing that is already
		/// there.
		/// </summary>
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

		/// <summary>
		/// SetActive runs before the caller adds any component, so with active false every
		/// component added later lands on an already inactive object. A null parent leaves the
		/// object at the root, and a null tag keeps the default.
		/// </summary>
		public static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			var go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.SetParent(parent.transform);
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// The Text sits on a new child named name, not on parent. The SetActive(false) and enabled
		/// calls on the returned Text further down act on that child.
		/// </summary>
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
			// Mixer calls Resources.Load on every read; loaded assets are cached by path, so this
			// Music and the options of WorldFire share one mixer object.
			music.AddComponent<Music>().sound_Mixer = Mixer;
			music.AddComponent<AudioSource>().loop = true;
			Make("EventSystem").AddComponent<EventSystem>();
		}

		/// <summary>
		/// The globe object, named like the fire-world scene, carries the world selection script,
		/// its loading screen, a label child and a model child; the menu canvas lists this globe as
		/// its only world.
		/// </summary>
		static void TitleScreen()
		{
			Common();
			GameObject camera = MainCamera();
			camera.AddComponent<Animator>();
			camera.AddComponent<AudioSource>();

			GameObject globe = Make("Scene_World_Fire");
			globe.AddComponent<Collider>().enabled = false;
			globe.AddComponent<Light>().range = 8;
			// The loading screen is an inactive root object. Engine.Find skips inactive objects,
			// so the field set on Menu_World_Selection below is the way to reach it.
			GameObject loading = Make("Screen_Loading", active: false);
			Label(loading, "Text_Loading", "Loading...");
			globe.AddComponent<Menu_World_Selection>().screen_Loading = loading;
			GameObject label = Make("Label_World_Fire", globe);
			label.AddComponent<Menu_Text_No_Rotation>();
			// Only the Text child starts inactive; the label object with Menu_Text_No_Rotation
			// stays active.
			Label(label, "Text", "Fire World").gameObject.SetActive(false);
			Make("Globe_World_Fire", globe).AddComponent<Menu_Title_World_Movement>();

			GameObject menu = Make("UI_Canvas_Menu_Main");
			menu.AddComponent<Canvas>();
			menu.AddComponent<AudioSource>();
			Menu_Title_Play play = menu.AddComponent<Menu_Title_Play>();
			play.worlds_Array = new[] { globe };
			// A bare Texture2D named Cursor, built here rather than loaded; WorldFire makes its
			// own separate one for GameInfo_Player_Stats.
			play.cursor_Texture = new Texture2D { name = "Cursor" };
			Label(menu, "Text_Title", "Fire Souls");
			Make("Button_Play", menu).AddComponent<Button>();
			Make("RawImage_Title", menu).AddComponent<RawImage>();
			GameObject quick = Make("Button_Quick_Play", menu);
			quick.AddComponent<Button>();
			quick.AddComponent<Menu_Play_Quick>();

			GameObject help = Make("UI_Controls_Help", menu);
			// Three bare textures, in the order Controls_1 to Controls_3, handed over as one
			// array.
			help.AddComponent<Menu_Title_ControlsHelp>().images_Array = new Texture[] { new Texture { name = "Controls_1" }, new Texture { name = "Controls_2" }, new Texture { name = "Controls_3" } };
			Make("RawImage_Controls", help).AddComponent<RawImage>();

			GameObject utilities = Make("Utilities");
			utilities.AddComponent<Game_Framerate_Target>();
			utilities.AddComponent<Utility_Mobile_Phone_Buttons>();
			utilities.AddComponent<Utility_Bug_Report>();
			Make("Utility_Screenshot").AddComponent<Utility_Screenshot>();
		}

		/// <summary>
		/// The MainCamera tag lets Camera.main find it. At (0,0,-10), this project's
		/// ScreenToWorldPoint maps the screen centre (400,300) to world (0,0), and (450,300) to x
		/// 1.
		/// </summary>
		static GameObject MainCamera()
		{
			GameObject camera = Make("Camera_Main", tag: "MainCamera");
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 0, -10);
			return camera;
		}

		/// <summary>
		/// Adds a Selectable of type T on a new child and sets interactable; false makes the
		/// control start non-interactable, as with the load and delete buttons below.
		/// </summary>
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
			// Slots 1 to 5 give Button_1 to Button_5, each with a Text child reading Save Slot;
			// the slot number lives only in the object name.
			for (int slot = 1; slot <= 5; slot++) Label(Control<Button>(load, "Button_" + slot).gameObject, "Text", "Save Slot");

			GameObject difficulty = Make("UI_Canvas_Difficulty");
			// Only the Canvas component is disabled; the object stays active, so
			// Menu_Game_Difficulty on it still gets its messages.
			difficulty.AddComponent<Canvas>().enabled = false;
			difficulty.AddComponent<Menu_Game_Difficulty>();
			difficulty.AddComponent<AudioSource>();
			Control<Toggle>(difficulty, "Toggle_Difficulty_Easy");
			// Normal starts on, Easy and Hard off; nothing here groups the three toggles.
			Control<Toggle>(difficulty, "Toggle_Difficulty_Normal").isOn = true;
			Control<Toggle>(difficulty, "Toggle_Difficulty_Hard");
		}

		/// <summary>
		/// The added RectTransform is what the sizeDelta casts below need, and the EventSystem's
		/// pointer test counts only objects whose transform is a RectTransform. Use Panel, not
		/// Make, for anything that needs a rect.
		/// </summary>
		static GameObject Panel(string name, GameObject parent, bool active = true)
		{
			GameObject go = Make(name, parent, active: active);
			go.AddComponent<RectTransform>();
			return go;
		}

		/// <summary>
		/// The holder scripts, the camera, the player canvas with its options panel, and the perk
		/// canvas with nine perk objects. The only links between them are the fields assigned by
		/// hand here.
		/// </summary>
		static void WorldFire()
		{
			Common();
			// GameInfo first: the camera reads the player that its Start spawns; the saves load after the defaults.
			GameObject info = Make("GameInfo_Scripts_Holder");
			info.AddComponent<GameInfo_Player_Stats>().cursor_Texture = new Texture2D { name = "Cursor" };
			info.AddComponent<GameInfo_Elements_Combos>();
			info.AddComponent<GameInfo_Element_Combos_Fire>();
			info.AddComponent<GameInfo_Element_Combos_Water>();
			info.AddComponent<GameInfo_Element_Combos_Plant>();
			info.AddComponent<GameInfo_Element_Combos_Arcane>();
			info.AddComponent<GameInfo_Player_Element_Perks>();
			info.AddComponent<GameInfo_Player_Lvls_Perks>();
			info.AddComponent<GameInfo_Player_Dmg_Calc>();
			info.AddComponent<GameInfo_Achievements>();
			info.AddComponent<World_Generator_Fire>();
			// Kept so that the options script, made further down, can be handed to it.
			GameInfo_Data_Save_Load saves = info.AddComponent<GameInfo_Data_Save_Load>();

			GameObject camera = MainCamera();
			camera.AddComponent<Camera_Main>();
			camera.AddComponent<AudioSource>();
			// Black with alpha 0, so the effect sprite starts fully transparent.
			Make("Sprite_Camera_Effects", camera).AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);

			GameObject player = Make("UI_Canvas_Player");
			player.AddComponent<Canvas>();
			player.AddComponent<UI_Player_Main>();
			UI_Player_Menu menu = player.AddComponent<UI_Player_Menu>();
			player.AddComponent<UI_Player_Element_Slots>();
			UI_HideOnMouseOver hide = player.AddComponent<UI_HideOnMouseOver>();
			player.AddComponent<Form_Movement_Mobile>();
			Make("Slider_Health_Bar", player).AddComponent<Slider>();
			Make("Slider_Mana_Bar", player).AddComponent<Slider>();
			Make("Slider_Exp_Bar", player).AddComponent<Slider>();
			GameObject formInfo = Panel("Panel_Form_Info", player);
			// On the screen-space player canvas at the origin, a 240 by 80 rect centred at
			// (680,560) spans x 560 to 800 and y 520 to 600, the top-right corner of the 800 by
			// 600 screen.
			formInfo.transform.position = new Vector3(680, 560, 0);
			((RectTransform)formInfo.transform).sizeDelta = new Vector2(240, 80);
			Label(formInfo, "Text_Form_Info");
			GameObject mouseOver = Panel("Panel_Mouse_Over_Info", player);
			// A 240 by 100 rect centred at (680,460) spans y 410 to 510, just under the form panel
			// with a 10-pixel gap.
			mouseOver.transform.position = new Vector3(680, 460, 0);
			((RectTransform)mouseOver.transform).sizeDelta = new Vector2(240, 100);
			Label(mouseOver, "Text_Mouse_Over_Info");
			hide.UI_FormInfo = formInfo;
			hide.UI_MouseOverInfo = mouseOver;
			Label(player, "Text_Health_Mana_Info", "Health: HP_CURRENT/HP_MAX (+HEAL_RATE/s)\nMana: MANA_CURRENT/MANA_MAX (+REGEN_RATE/s)").gameObject.SetActive(false);
			Label(player, "Text_Exp_Level_Info", "EXP to next level: EXP_NEEDED\nElemental: ELEMENTAL_LVL Heroic: HEROIC_LVL Arcane Legend: ARCANE_LVL\nPerk points: PERK_POINTS").gameObject.SetActive(false);
			GameObject perksButton = Make("Button_Perks", player);
			perksButton.AddComponent<Button>();
			// Panel_Perks hangs under the perks button and starts inactive.
			Panel("Panel_Perks", perksButton, false);
			Make("Button_Element_1", player).AddComponent<Button>();
			Make("Button_Element_2", player).AddComponent<Button>();
			// It is made inactive here, ahead of the options panel, because the options script
			// takes it as UI_GameMenu.
			GameObject gameMenu = Panel("Panel_Game_Menu", player, false);
			GameObject joystick = Panel("Joystick", player);
			joystick.transform.position = new Vector3(100, 100, 0);
			joystick.AddComponent<Image>();
			Panel("Joystick_Thumb", joystick);
			joystick.AddComponent<UI_Joystick>();

			// Debug aids the project keeps on the player's canvas.
			Label(player, "Text_Touch_Count").gameObject.AddComponent<UI_Touch_Count>();
			GameObject testColor = Make("Panel_Test_Color", player);
			testColor.AddComponent<Image>();
			testColor.AddComponent<TEST_COLOR>();

			GameObject options = Panel("Panel_Options", player, false);
			// The options script sits on an inactive panel, so it gets no Awake or Start until the
			// panel is shown. The save script can still reach it through player_Options.
			GameInfo_Player_Options playerOptions = options.AddComponent<GameInfo_Player_Options>();
			playerOptions.sound_Mixer = Mixer;
			playerOptions.UI_GameMenu = gameMenu;
			playerOptions.Player_Menu = menu;
			// The sliders run from the mixer's floor, -80 dB, up to its full level, 0 dB.
			playerOptions.UI_Slider_SoundEffects = Make("Slider_Sound_Effects", options).AddComponent<Slider>();
			playerOptions.UI_Slider_SoundMusic = Make("Slider_Music", options).AddComponent<Slider>();
			// The chained assignments give both sliders the range -80 to 0. A new slider's value
			// is 0, full level, and setting -100 would store -80.
			playerOptions.UI_Slider_SoundEffects.maxValue = playerOptions.UI_Slider_SoundMusic.maxValue = 0;
			playerOptions.UI_Slider_SoundEffects.minValue = playerOptions.UI_Slider_SoundMusic.minValue = -80;
			menu.UI_Options_Menu = options;
			saves.player_Options = playerOptions;

			GameObject perks = Make("UI_Canvas_Perks");
			// As with the difficulty canvas, only the Canvas component is off, so the two perk
			// scripts stay live.
			perks.AddComponent<Canvas>().enabled = false;
			perks.AddComponent<UI_Perks_Main>();
			perks.AddComponent<UI_Perks_Menu>();
			perks.AddComponent<AudioSource>();
			Label(Panel("Panel_Mouse_Over_Info", perks), "Text_Mouse_Over_Info");
			Label(Panel("Panel_Perk_Points_Info", perks), "Text_Perk_Points_Info");
			Label(Panel("Panel_Upper_Text", perks), "Text_Upper", "Experience: EXP/NXTLVL  Elemental: ELVL  Heroic: HLVL  Arcane Legend: ALVL");
			Label(Make("Button_Perk_Bonuses", Panel("Panel_Perks_Menu", perks)), "Text_Perk_Bonuses");

			GameObject center = Make("Scene_Perks_Center");
			// The perk grid is centred 500 units below the origin; each perk's position is an
			// offset from here.
			center.transform.position = new Vector3(0, -500, 0);
			// Each pair holds the suffix of a perk object's name and its label text.
			string[][] perkInfo =
			{
				new[] { "Max_Health", "Max Health: +AMT" }, new[] { "Heal_Rate", "Heal Rate: +AMT" },
				new[] { "Max_Mana", "Max Mana: +AMT" }, new[] { "Regen_Rate", "Mana Regen: +AMT" },
				new[] { "General_Damage", "General Damage: +DMG" }, new[] { "Fire_Spec", "Fire Specialization: AMT" },
				new[] { "Water_Spec", "Water Specialization: DMG / AMT" }, new[] { "Plant_Spec", "Plant Specialization: DMG / AMT" },
				new[] { "Arcane_Spec", "Arcane Specialization: DMG / AMT / MAX" },
			};
			for (int i = 0; i < perkInfo.Length; i++)
			{
				GameObject perk = Make("Perk_" + perkInfo[i][0]);
				// (i % 3 - 1) and (i / 3 - 1) each run from -1 to 1, giving a 3 by 3 grid 4 units
				// apart. Max_Health (i 0) lands at (-4,-504), General_Damage (i 4) at the centre
				// and Arcane_Spec (i 8) at (4,-496).
				perk.transform.position = center.transform.position + new Vector3((i % 3 - 1) * 4, (i / 3 - 1) * 4, 0);
				perk.AddComponent<Light>().range = 1;
				perk.AddComponent<AudioSource>();
				// With the default collider radius of 0.5 and 4 units between centres, no two
				// perks' colliders overlap.
				perk.AddComponent<Collider>();
				perk.AddComponent<UI_Perks_Perk>();
				Label(Make("Canvas_Perk", perk), "Text_Perk_Info", perkInfo[i][1]);
			}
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
			// The error Text component is disabled while its object stays active, so enabling the
			// component alone brings the message back.
			Label(save, "Text_Error_Text", "A name can't hold < > [ ]").enabled = false;
		}
	}
}
