/*
 * Checks the player HUD, the level and perk system, the pause and options menus, the mobile
 * controls and small utilities. Most tests start the world, then set fields directly on the
 * components of GameInfo_Scripts_Holder. They advance time with wait so that the game's scripts
 * pick up the new values. UI calls go through "ui object method argument" commands, and touches go
 * through touch, hold and release. Saved options and levels are read back from the per-test
 * folder, and starting again in that folder loads them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : GameTest
	{
		/// <summary>
		/// Levels, HUD and MouseOver look their objects up on each use, so they stay valid after a
		/// second StartWorld.
		/// </summary>
		GameInfo_Player_Lvls_Perks Levels => Get<GameInfo_Player_Lvls_Perks>("GameInfo_Scripts_Holder");
		Transform HUD => Find("UI_Canvas_Player").transform;
		Text MouseOver => HUD.Find("Panel_Mouse_Over_Info/Text_Mouse_Over_Info").GetComponent<Text>();

		/// <summary>
		/// The result of GetFloat is ignored, so a parameter the mixer does not expose reads as 0.
		/// </summary>
		static float Mixer(string name)
		{
			((AudioMixer)Resources.Load("Audio/Sound_Mixer")).GetFloat(name, out float value);
			return value;
		}

		[Fact]
		public void ExpRaisesLevelsAndGivesPerkPoints()
		{
			StartWorld(wait: 3);
			Assert.Equal(1, Levels.lvl_Elemental);
			int points = Levels.perk_Points;
			// 100 experience is exactly what level 1 needs. After 0.6 seconds Elemental goes from
			// 1 to 2, experience resets to 0, one perk point is added, and the bar's maximum
			// becomes 200.
			Levels.exp = 100;
			Do("wait 0.6");
			Assert.Equal(2, Levels.lvl_Elemental);
			Assert.Equal(points + 1, Levels.perk_Points);
			Assert.Equal(0, Levels.exp);
			Assert.Equal("LEVEL UP!", Find("Text_Exp_Lvl(Clone)").GetComponent<Text>().text);
			Assert.Equal(200, HUD.Find("Slider_Exp_Bar").GetComponent<Slider>().maxValue);
			Assert.True(HUD.Find("Button_Perks/Panel_Perks").gameObject.activeSelf);

			// Elemental 100 rolls over into Heroic 1 and back to Elemental 1, which adds 5 points.
			// Heroic 10 then rolls into Arcane Legend 1 and Heroic 0, which adds 10 more, so the
			// total is points + 1 + 5 + 10 = points + 16.
			Levels.lvl_Elemental = 100;
			Do("wait 0.1");
			Assert.Equal(1, Levels.lvl_Heroic);
			Assert.Equal(1, Levels.lvl_Elemental);
			Assert.Equal(points + 6, Levels.perk_Points);
			Levels.lvl_Heroic = 10;
			Do("wait 0.1");
			Assert.Equal(1, Levels.lvl_Arcane_Legend);
			Assert.Equal(0, Levels.lvl_Heroic);
			Assert.Equal(points + 16, Levels.perk_Points);

			// The two words after the method name arrive as one text argument, "+7 EXP".
			Do("ui GameInfo_Scripts_Holder SpawnExpLvlGain +7 EXP");
			Assert.Contains(Engine.SceneObjects(), g => g.name == "Text_Exp_Lvl(Clone)" && g.GetComponent<Text>().text == "+7 EXP");
			Levels.perk_Points = 0;
			Do("wait 0.1");
			Assert.False(HUD.Find("Button_Perks/Panel_Perks").gameObject.activeSelf);
		}

		[Fact]
		public void LevelPerksAreRecomputedWhenEnabled()
		{
			StartWorld(wait: 3);
			// Worked values follow. Max health is 100 + 5×2 = 110 and heal rate is 5 + 2 = 7. Max
			// mana is 100 + 3×2 = 106, regen is 10 + 1 = 11, and damage rises by 4.
			Levels.perk_Max_Health = 5;
			Levels.perk_Heal_Rate = 2;
			Levels.perk_Max_Mana = 3;
			Levels.perk_Regen_Rate = 1;
			Levels.perk_General_Damage = 4;
			int damage = Stats.damage_Amount;
			// ActivatePerks is a coroutine. It runs on the levels component, and its effects are
			// in place after one short wait.
			Levels.StartCoroutine(Levels.ActivatePerks());
			Do("wait 0.1");
			Assert.Equal(110, Stats.health_Max);
			Assert.Equal(7, Stats.heal_Rate);
			Assert.Equal(106, Stats.mana_Max);
			Assert.Equal(11, Stats.regen_Rate);
			Assert.Equal(damage + 4, Stats.damage_Amount);

			// With perks disabled, the same coroutine puts max health back to 100 and heal rate
			// back to 5.
			Levels.perks_Enabled = false;
			Levels.StartCoroutine(Levels.ActivatePerks());
			Do("wait 0.1");
			Assert.Equal(100, Stats.health_Max);
			Assert.Equal(5, Stats.heal_Rate);
		}

		[Fact]
		public void ElementPerksRaiseTheStatsTheyName()
		{
			StartWorld(wait: 3);
			GameInfo_Player_Element_Perks perks = Get<GameInfo_Player_Element_Perks>("GameInfo_Scripts_Holder");
			// The entries read "label | stat | amount". Here Max Health +20 gives 120, and Speed
			// -2 lowers speed by 2.
			perks.element_Stats_Array[2] = "<color=green>Steady</color> | Max Health | 20";
			perks.element_Stats_Array[3] = "<color=green>Steady</color> | Speed | -2";
			int speed = Stats.speed;
			perks.StartCoroutine(perks.ActivatePerks(1));
			Do("wait 0.1");
			Assert.Equal(120, Stats.health_Max);
			Assert.Equal(speed - 2, Stats.speed);
		}

		[Fact]
		public void PerksScreenSpendsPointsAndReturnsToTheGame()
		{
			// This file is written before the world starts, so the player begins with one perk
			// point at Elemental 1.
			Save("playerLvlsPerksExp.dat", new LevelsPerksExp { perk_Points = 1, lvl_Elemental = 1, perks_Enabled = true });
			StartWorld(wait: 3);
			// Opening the perks screen hides the player, enables the perks canvas and gives the
			// camera to "Perks" control.
			Do("ui UI_Canvas_Player PerksMenu");
			Assert.False(Stats.gameObject_Player.activeSelf);
			Assert.True(Get<Canvas>("UI_Canvas_Perks").enabled);
			Assert.Equal("Perks", Get<Camera_Main>("Camera_Main").camera_Control);
			Transform perks = Find("UI_Canvas_Perks").transform;
			Assert.Equal("<b>1</b> Points available", perks.Find("Panel_Perk_Points_Info/Text_Perk_Points_Info").GetComponent<Text>().text);
			Assert.Equal("Experience: 0/100  Elemental: 1  Heroic: 0  Arcane Legend: 0", perks.Find("Panel_Upper_Text/Text_Upper").GetComponent<Text>().text);

			// With one point, clicking Heal Rate twice buys nothing and shows the shortage
			// message.
			Do("ui Perk_Heal_Rate Click", "ui Perk_Heal_Rate Click");
			Assert.Equal(0, Levels.perk_Heal_Rate);
			Assert.Equal(1, Levels.perk_Points);
			Assert.Equal("<b>Not enough perk points</b>", perks.Find("Panel_Perk_Points_Info/Text_Perk_Points_Info").GetComponent<Text>().text);
			Do("ui Perk_Max_Health Click");
			// For Max Health, the first click only points the camera at the perk. The second click
			// spends the point.
			Assert.Equal(Find("Perk_Max_Health"), Get<Camera_Main>("Camera_Main").gameObject_Tracking);
			Assert.Equal(1, Levels.perk_Points);
			Do("ui Perk_Max_Health Click");
			Assert.Equal(0, Levels.perk_Points);
			Assert.Equal(1, Levels.perk_Max_Health);
			Do("ui Perk_Max_Health ShowInfo");
			// One Max Health point is worth +2, which is why the health bar's maximum becomes 102
			// back in the game.
			Assert.Equal("Max Health: +2", perks.Find("Panel_Mouse_Over_Info/Text_Mouse_Over_Info").GetComponent<Text>().text);

			Do("ui UI_Canvas_Perks ReturnToGame true", "wait 0.1");
			Assert.True(Stats.gameObject_Player.activeSelf);
			Assert.Equal("Game", Get<Camera_Main>("Camera_Main").camera_Control);
			Assert.Equal(102, HUD.Find("Slider_Health_Bar").GetComponent<Slider>().maxValue);

			// DisablePerks clears perks_Enabled, and the button then offers to enable the bonuses
			// again.
			Do("ui UI_Canvas_Perks DisablePerks");
			Assert.False(Levels.perks_Enabled);
			Assert.Equal("Enable Perk Bonuses", perks.Find("Panel_Perks_Menu/Button_Perk_Bonuses/Text_Perk_Bonuses").GetComponent<Text>().text);
			NoErrors();
		}

		[Fact]
		public void PauseMenuPausesResumesAndLeaves()
		{
			StartWorld(wait: 3);
			// Showing the menu sets timeScale to 0, and returning to the game sets it back to 1.
			Do("ui UI_Canvas_Player ShowHideMenu true");
			Assert.Equal(0, Time.timeScale);
			Assert.True(HUD.Find("Panel_Game_Menu").gameObject.activeSelf);
			Do("ui UI_Canvas_Player ReturnToGame false");
			Assert.Equal(1, Time.timeScale);
			Assert.False(HUD.Find("Panel_Game_Menu").gameObject.activeSelf);

			Do("ui UI_Canvas_Player ShowHideMenu true", "ui UI_Canvas_Player OptionsMenu");
			Assert.True(HUD.Find("Panel_Options").gameObject.activeSelf);
			Assert.False(HUD.Find("Panel_Game_Menu").gameObject.activeSelf);
			// MainMenu restores timeScale to 1 before it loads scene 0, so the title does not
			// start paused.
			Do("ui UI_Canvas_Player MainMenu");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(0, Application.loadedLevel);
		}

		// Quitting, or leaving the app as the end of input does, saves the options for the next start.
		[Fact]
		public void QuitOrLeavingTheAppKeepsTheOptions()
		{
			StartWorld(wait: 1);
			// QuitGame sets Host.Quit. The following StartWorld, in the same folder, loads the
			// saved -20 into the mixer.
			Do("ui UI_Canvas_Player ShowHideMenu true", "ui UI_Canvas_Player OptionsMenu", "ui Slider_Music MusicVolume -20", "ui UI_Canvas_Player QuitGame");
			Assert.True(Host.Quit);
			StartWorld(wait: 0.1f);
			Assert.Equal(-20, Mixer("Music"));

			Do("ui UI_Canvas_Player ShowHideMenu true", "ui UI_Canvas_Player OptionsMenu", "ui Slider_Music MusicVolume -30");
			// -30 is set but never quit with, so only Host.End can have saved it.
			Host.End();
			StartWorld(wait: 0.1f);
			Assert.Equal(-30, Mixer("Music"));
		}

		[Fact]
		public void OptionsSetTheMixerAndAreKept()
		{
			StartWorld(wait: 3);
			Do("ui UI_Canvas_Player ShowHideMenu true", "ui UI_Canvas_Player OptionsMenu");
			Slider music = HUD.Find("Panel_Options/Slider_Music").GetComponent<Slider>();
			// The music slider's maximum is 0, so volumes are 0 or below.
			Assert.Equal(0, music.maxValue);
			Do("ui Slider_Sound_Effects SoundEffectsVolume -10", "ui Slider_Music MusicVolume -20");
			Assert.Equal(-10, Mixer("Sound Effects"));
			Assert.Equal(-20, Mixer("Music"));
			Assert.Equal(-20, music.value);
			Do("ui Panel_Options GameMenu");
			Assert.False(HUD.Find("Panel_Options").gameObject.activeSelf);
			Assert.True(HUD.Find("Panel_Game_Menu").gameObject.activeSelf);
			// Going to the main menu writes playerOptions.dat. The next start loads it into both
			// the mixer and the sliders.
			Do("ui UI_Canvas_Player MainMenu");
			Assert.Equal(-20, Saved<PlayerOptions>("playerOptions.dat").sound_Music_Volume);

			StartWorld(wait: 0.1f);
			Assert.Equal(-20, Mixer("Music"));
			Assert.Equal(-10, HUD.Find("Panel_Options/Slider_Sound_Effects").GetComponent<Slider>().value);
		}

		[Fact]
		public void HudInfoPanelsShowAndKeepCurrent()
		{
			StartWorld(wait: 3);
			Do("ui UI_Canvas_Player ShowHideMouseOverInfo true", "ui UI_Canvas_Player ShowHealthManaInfo");
			Assert.Equal("Health: 100/100 (+5/s)\nMana: 100/100 (+10/s)", MouseOver.text);
			// After 0.6 seconds the open panel shows the new mana value without being opened
			// again.
			Stats.mana_Current = 40;
			Do("wait 0.6");
			Assert.Equal("Health: 100/100 (+5/s)\nMana: 40/100 (+10/s)", MouseOver.text);

			Do("ui UI_Canvas_Player ShowExpLevelsInfo");
			Assert.StartsWith("EXP to next level: 100\nElemental: 1", MouseOver.text);

			// ShowElementInfo 1 shows entry 0, so the argument counts from 1.
			Get<GameInfo_Player_Element_Perks>("GameInfo_Scripts_Holder").element_UI_Info_Array[0] = "Fire\nSteady Damage +2";
			Do("ui UI_Canvas_Player ShowElementInfo 1");
			Assert.Equal("Fire\nSteady Damage +2", MouseOver.text);
			Do("ui UI_Canvas_Player SetTextMouseOver Hello", "ui UI_Canvas_Player ShowHideFormInfo true", "ui UI_Canvas_Player SetTextFormInfo Form");
			Assert.Equal("Hello", MouseOver.text);
			Assert.Equal("Form", HUD.Find("Panel_Form_Info/Text_Form_Info").GetComponent<Text>().text);

			// A touch at (680, 460) hides the mouse-over panel but leaves the form info. A touch
			// at (100, 300) shows the mouse-over panel again.
			Do("touch 680 460");
			Assert.False(HUD.Find("Panel_Mouse_Over_Info").gameObject.activeSelf);
			Assert.True(HUD.Find("Panel_Form_Info").gameObject.activeSelf);
			Do("touch 100 300");
			Assert.True(HUD.Find("Panel_Mouse_Over_Info").gameObject.activeSelf);
		}

		[Fact]
		public void JoystickAndButtonsSetTheMoveFlags()
		{
			StartWorld(wait: 3);
			RectTransform thumb = (RectTransform)HUD.Find("Joystick/Joystick_Thumb");
			float x = Stats.gameObject_Player.transform.position.x;
			// The thumb ends at (30, 40) for a hold at (130, 140), so the joystick centre is (100,
			// 100). A positive x offset sets right, and the upward offset sets jump.
			Do("hold 130 140");
			Assert.True(Stats.ui_Button_Movement_Right);
			// A finger on the joystick is over the UI: the form does not attack.
			Assert.Equal(100, Stats.mana_Current);
			Assert.True(Stats.ui_Button_Movement_Jump || Stats.jump_Toggle);
			Assert.Equal(new Vector2(30, 40), (Vector2)thumb.anchoredPosition);
			Do("wait 0.5", "release", "wait 0.1");
			Assert.False(Stats.ui_Button_Movement_Right);
			Assert.Equal(Vector2.zero, (Vector2)thumb.anchoredPosition);
			Assert.True(Stats.gameObject_Player.transform.position.x > x);

			// (70, 100) is 30 left of the centre, so the left flag is set.
			Do("hold 70 100");
			Assert.True(Stats.ui_Button_Movement_Left);
			Do("release", "wait 0.1");
			// A finger resting on the HUD leaves the joystick to a second finger.
			Do("hold 680 560", "hold 130 100");
			Assert.True(Stats.ui_Button_Movement_Right);
			Do("release", "release", "wait 0.1");

			// Engine.Message calls the named method on the component without going through a ui
			// command.
			Engine.Message(Find("UI_Canvas_Player").GetComponent<Form_Movement_Mobile>(), "ButtonMoveLeft");
			Assert.True(Stats.ui_Button_Movement_Left);
			Engine.Message(Find("UI_Canvas_Player").GetComponent<Form_Movement_Mobile>(), "ButtonReset");
			Assert.False(Stats.ui_Button_Movement_Left);
			Do("ui UI_Canvas_Player ButtonMoveJump");
			Assert.True(Stats.gameObject_Player.GetComponent<Rigidbody>().velocity.y > 0);
		}

		[Fact]
		public void UtilitiesAndDebugAids()
		{
			Start("Scene_Title_Screen");
			Assert.Equal(30, Application.targetFrameRate);
			// Each screenshot lands in the save folder, numbered after those of the day that are there.
			string day = System.DateTime.Now.Month + "-" + System.DateTime.Now.Day + "-" + System.DateTime.Now.Year;
			File.WriteAllText(Path.Combine(Data, day + " 0.png"), "");
			File.WriteAllText(Path.Combine(Data, day + " 1.png"), "");
			Do("press Screenshot");
			// Files 0 and 1 already exist, so the new shot is number 2. A non-zero length shows it
			// was written.
			Assert.NotEqual(0, new FileInfo(Path.Combine(Data, day + " 2.png")).Length);
			// The host prints OpenURL calls, so the test checks the printed line instead of a
			// browser.
			Do("ui Utilities ReportBug");
			Assert.True(Printed("OpenURL https://docs.google.com/forms/"));
			// Cancel on the title screen quits.
			Do("press Cancel");
			Assert.True(Host.Quit);

			StartWorld(wait: 3);
			Do("hold 300 300");
			Assert.Equal("1", Get<Text>("Text_Touch_Count").text);
			Do("release", "wait 0.1", "ui Panel_Test_Color ColorRed 0.5", "ui Panel_Test_Color ColorG 0.25", "ui Panel_Test_Color PRINT");
			Assert.Equal(new Color(0.5f, 0.25f, 1), Get<Image>("Panel_Test_Color").color);
			// PRINT logs the colour in Unity's RGBA form with three decimals.
			Assert.True(Printed("RGBA(0.500, 0.250, 1.000, 1.000)"));

			GameObject pitched = Place("Prefabs/Effects/Effect_Plant_Hit", Vector3.zero, "Pitched");
			// The plant-hit effect plays at once with a pitch in the range 0.9 to 1.1.
			Assert.InRange(pitched.GetComponent<AudioSource>().pitch, 0.9f, 1.1f);
			Assert.True(pitched.GetComponent<AudioSource>().isPlaying);
		}
	}
}
