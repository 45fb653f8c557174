/*
 * Checks the title screen. The constructor starts Scene_Title_Screen, so each test begins there
 * with the main theme. Selecting a world hides the title UI, moves the camera to the world
 * overview, and enables the globe's collider and label. Clicking the globe then records the world
 * in tempData.dat and loads scene 1. Quick play instead writes difficulty 1 with an empty seed and
 * loads the fire world.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class TitleScreenTests : GameTest
	{
		public TitleScreenTests() => Start("Scene_Title_Screen");

		[Fact]
		public void SelectWorldShowsTheWorldsAndAsksForTheMainTheme()
		{
			Assert.Equal("Music_General_MainTheme", Get<AudioSource>("Music").clip.name);
			Assert.False(Find("Scene_World_Fire").GetComponent<Collider>().enabled);

			// SelectWorld replaces the title text, removes the play button and title image, and
			// sets the camera animator's worlds_Overview.
			Do("ui UI_Canvas_Menu_Main SelectWorld", "wait 0.1");

			Assert.Equal("Select a world", Get<Text>("Text_Title").text);
			Assert.Null(GameObject.Find("Button_Play"));
			Assert.Null(GameObject.Find("RawImage_Title"));
			Assert.True(Get<Animator>("Camera_Main").GetBool("worlds_Overview"));
			Assert.True(Find("Scene_World_Fire").GetComponent<Collider>().enabled);
			Assert.True(Find("Scene_World_Fire/Label_World_Fire/Text").activeSelf);
			NoErrors();
		}

		[Fact]
		public void WorldGlobeLightsOnHoverAndLoadsTheSeedScreen()
		{
			GameObject globe = Find("Scene_World_Fire");
			Light light = globe.GetComponent<Light>();
			Engine.Broadcast(globe, "OnMouseEnter");
			// Hovering raises the light's range from 8 to 10, and leaving puts it back to 8.
			Assert.Equal(10, light.range);
			Engine.Broadcast(globe, "OnMouseExit");
			Assert.Equal(8, light.range);

			// Its collider is off until the worlds are shown.
			Do("click Scene_World_Fire");
			Assert.Equal(0, Application.loadedLevel);
			// With the worlds shown, the click writes tempData.dat and loads scene 1.
			Do("ui UI_Canvas_Menu_Main SelectWorld", "click Scene_World_Fire");

			Assert.Equal("Scene_World_Fire", Saved<TempData>("tempData.dat").world_Selected);
			Assert.True(Printed("Saved temp data..."));
			Assert.Equal(1, Application.loadedLevel);
		}

		[Fact]
		public void QuickPlayStartsTheFireWorldOnEasyWithNoSeed()
		{
			Do("ui Button_Quick_Play QuickPlay");

			TempData data = Saved<TempData>("tempData.dat");
			Assert.Equal(1, data.game_Difficulty);
			Assert.Equal("", data.save_World_Seed_Temp);
			Assert.True(Printed("Loaded scene Scene_World_Fire"));
		}

		[Fact]
		public void ControlsHelpStepsThroughTheImagesAndWraps()
		{
			RawImage image = Find("UI_Controls_Help").GetComponentInChildren<RawImage>();
			Assert.Equal("Controls_1", image.texture.name);

			// The three images wrap both ways: Prev from image 1 gives 3, and Next from 3 gives 1.
			Do("ui UI_Controls_Help PrevImage");
			Assert.Equal("Controls_3", image.texture.name);
			Do("ui UI_Controls_Help NextImage");
			Assert.Equal("Controls_1", image.texture.name);
			Do("ui UI_Controls_Help NextImage");
			Assert.Equal("Controls_2", image.texture.name);
		}

		[Fact]
		public void GlobeTurnsAndItsLabelWaitsForWorldSelection()
		{
			Transform spinning = Find("Globe_World_Fire").transform;
			Quaternion before = spinning.rotation;
			Do("wait 1");
			// Only the y component is compared, to show the globe turned within a second.
			Assert.NotEqual(before.y, spinning.rotation.y);
			Assert.False(Find("Label_World_Fire").transform.Find("Text").gameObject.activeSelf);
		}

		[Fact]
		public void MusicSurvivesSceneLoadsAndItsDuplicatesGo()
		{
			GameObject first = Find("Music");
			Do("ui UI_Canvas_Menu_Main SelectWorld", "click Scene_World_Fire", "wait 0.5");

			// The first music object survives the scene load. The copy in the new scene removes
			// itself, so exactly one object named Music remains.
			Assert.True(first);
			Assert.Single(Engine.SceneObjects(), g => g.name == "Music");
			// ChangeMusic loads a clip by its Resources path and starts playing it on the
			// surviving source.
			Do("ui Music ChangeMusic Sounds/Music/World/Music_World_Fire");
			Assert.Equal("Music_World_Fire", first.GetComponent<AudioSource>().clip.name);
			Assert.True(first.GetComponent<AudioSource>().isPlaying);
		}

		[Fact]
		public void QuitEndsTheProgram()
		{
			Do("ui UI_Canvas_Menu_Main QuitGame");
			Assert.True(Host.Quit);
		}
	}
}
