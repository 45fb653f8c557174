/*
 * Runs the fire world through the GameTest helpers and checks it end to end. Worlds built from the
 * same seed must match, while a new seed must give a different one. The player arrives through a
 * portal, regains health and mana, and dies at zero health or when below the world. The tests also
 * cover the camera modes, saving and loading, the playground achievement, and the exit portal.
 * Each test starts with StartWorld; with no arguments the seed is 123456 and the difficulty is 2.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class WorldTests : GameTest
	{
		/// <summary>
		/// Lists each root-level clone that is not a Form_ or Portal object as "name position".
		/// Comparing two of these arrays therefore compares both what was generated and where it
		/// was placed.
		/// </summary>
		static string[] Generated() => Engine.SceneObjects()
			.Where(g => g.transform.parent == null && g.name.EndsWith("(Clone)") && !g.name.StartsWith("Form_") && !g.name.StartsWith("Portal"))
			.Select(g => $"{g.name} {g.transform.position}").ToArray();

		[Fact]
		public void TheSameSeedGivesTheSameWorld()
		{
			StartWorld();
			string[] first = Generated();
			World_Generator_Fire generator = Get<World_Generator_Fire>("GameInfo_Scripts_Holder");
			// The temporary seed is kept with a "[Fire]<>" prefix in front of the digits.
			Assert.Equal("[Fire]<>123456", Stats.save_World_Seed_Temp);
			Assert.Equal(2, Stats.game_Difficulty);
			Assert.Equal("Music_World_Fire_MainTheme", Get<AudioSource>("Music").clip.name);
			Assert.Contains(first, g => g.StartsWith("World_Fire_Chunk_Up_1"));
			Assert.Contains(first, g => g.StartsWith("World_Fire_Chunk_Down_1"));
			Assert.Contains(first, g => g.StartsWith("World_Fire_Chunk_Boss_Tiki"));
			Assert.Contains(first, g => g.StartsWith("Enemy_Boss_Tiki"));
			Assert.Contains(first, g => g.StartsWith("Element_Spawner_"));
			Assert.Contains(first, g => g.StartsWith("Hazard_Fireball_Storm"));
			// One Up and one Down chunk each move the height by 15 and the limits with it.
			int ups = first.Count(g => g.StartsWith("World_Fire_Chunk_Up")), downs = first.Count(g => g.StartsWith("World_Fire_Chunk_Down"));
			// For example, two Up chunks give a maximum of 30, and three Down chunks give a
			// minimum of -45.
			Assert.Equal(15 * ups, Stats.world_Height_Max);
			Assert.Equal(-15 * downs, Stats.world_Height_Min);
			// The starting chunk (at the origin) has no enemies.
			Assert.DoesNotContain(Engine.SceneObjects(), g => g.name.StartsWith("Enemy_") && System.Math.Abs(g.transform.position.x) < 15);
			NoErrors();

			// Rebuilding with the default seed must repeat every name and position, while seed
			// 654321 must change at least one of them.
			StartWorld();
			Assert.Equal(first, Generated());
			StartWorld("654321");
			Assert.NotEqual(first, Generated());
		}

		[Fact]
		public void AnEmptySeedTakesSixDigitsFromTheClock()
		{
			// An empty seed is replaced by a six-digit one, and that value is what gets saved
			// after the prefix.
			StartWorld("", 1);
			string seed = Get<World_Generator_Fire>("GameInfo_Scripts_Holder").world_Seed;
			Assert.Matches("^[0-9]{6}$", seed);
			Assert.Equal("[Fire]<>" + seed, Stats.save_World_Seed_Temp);
		}

		[Fact]
		public void PlayerArrivesThroughThePortalWithFullBars()
		{
			StartWorld();
			GameObject portal = Find("Portal_World_Entrance(Clone)");
			GameObject player = Stats.gameObject_Player;
			// The player stays inactive during the entrance animation, is active by 2.2 s, and by
			// then the portal has grown past scale 1.
			Assert.False(player.activeSelf);
			Do("wait 2.2");
			Assert.True(player.activeSelf);
			Assert.True(portal.transform.localScale.x > 1);
			Do("wait 0.5");
			// A destroyed Unity object compares as false, so this shows the portal is gone by 2.7
			// s.
			Assert.False(portal);
			Assert.Equal(100, Get<Slider>("Slider_Health_Bar").value);
			Assert.Equal(100, Get<Slider>("Slider_Mana_Bar").value);
			Text formInfo = Find("UI_Canvas_Player").transform.Find("Panel_Form_Info/Text_Form_Info").GetComponent<Text>();
			Assert.Contains("Damage: 30", formInfo.text);
			Assert.Contains("Speed: 7", formInfo.text);
			NoErrors();
		}

		[Fact]
		public void HealthAndManaComeBackAfterThreeSeconds()
		{
			StartWorld();
			// Waiting 3 s lets the arrival finish before the bars are lowered.
			Do("wait 3");
			Stats.health_Current = 50;
			Stats.mana_Current = 50;
			// Nothing is restored for just under 3 s. Just after it, health gains 5 (50 to 55) and
			// mana gains 10 (50 to 60), and one second later health reaches 60.
			Do("wait 2.9");
			Assert.Equal(50, Stats.health_Current);
			Do("wait 0.2");
			Assert.Equal(55, Stats.health_Current);
			Assert.Equal(60, Stats.mana_Current);
			Do("wait 1");
			Assert.Equal(60, Stats.health_Current);
		}

		[Fact]
		public void DeathDropsTheSavedElementsAndReloadsTheSameSeed()
		{
			StartWorld();
			Do("wait 3");
			// An empty elements.dat is written so the test can see that death deletes it.
			File.WriteAllText(Path.Combine(Data, "elements.dat"), "");
			Stats.health_Current = 0;
			Do("wait 0.1");

			Assert.False(Stats.gameObject_Player);
			Assert.NotNull(GameObject.Find("Particle_System_Enemy_Destroyed(Clone)"));
			Assert.False(File.Exists(Path.Combine(Data, "elements.dat")));
			Do("wait 3");
			// The scene is loaded twice, once at start and once on the reload after death. The
			// saved temporary seed is the bare "123456", without the prefix.
			Assert.Equal(2, Host.Output.Count(l => l == "Loaded scene Scene_World_Fire"));
			Assert.Equal("123456", Saved<TempData>("tempData.dat").save_World_Seed_Temp);
			Assert.Equal("123456", Get<World_Generator_Fire>("GameInfo_Scripts_Holder").world_Seed);
		}

		[Fact]
		public void FallingBelowTheWorldIsDeath()
		{
			StartWorld();
			Do("wait 3");
			// Six units below world_Height_Min counts as falling out of the world.
			Stats.gameObject_Player.transform.position = new Vector3(0, Stats.world_Height_Min - 6, 0);
			Do("wait 0.1");
			Assert.False(Stats.gameObject_Player);
			Do("wait 3");
			Assert.Equal(2, Host.Output.Count(l => l == "Loaded scene Scene_World_Fire"));
		}

		[Fact]
		public void CameraFollowsShakesFadesAndSwitchesToThePerks()
		{
			StartWorld();
			Do("wait 3");
			Transform camera = Find("Camera_Main").transform;
			Stats.gameObject_Player.transform.position = new Vector3(10, 8, 0);
			Do("wait 2");
			// After 2 s the camera's x is within 0.5 of the player's x of 10.
			Assert.InRange(camera.position.x, 9.5f, 10.5f);

			// Seeding Random makes the shake offset repeatable.
			Random.InitState(1);
			Vector3 before = camera.position;
			Do("ui Camera_Main CameraShake 2");
			Assert.NotEqual(before, camera.position);

			Material effect = Find("Sprite_Camera_Effects").GetComponent<Renderer>().material;
			Do("ui Camera_Main CameraEffect Hurt", "wait 0.3");
			// Within 0.3 s the Hurt effect reaches a red of 0.7 and a nearly full alpha. None then
			// fades the alpha to 0 in the same time.
			Assert.Equal(0.7f, effect.color.r);
			Assert.Equal(1f, effect.color.a, 3);
			Do("ui Camera_Main CameraEffect None", "wait 0.3");
			Assert.True(effect.color.a <= 0);

			// Perks mode sets the far clip plane to 100 and moves the camera to about y = -500.
			// Player mode brings it back near the player's y of 8.
			Do("ui Camera_Main ChangeTrackingTarget Perks Menu");
			Assert.Equal("Perks", Get<Camera_Main>("Camera_Main").camera_Control);
			Assert.Equal(100, Get<Camera>("Camera_Main").farClipPlane);
			Assert.InRange(camera.position.y, -506, -494);
			Do("ui Camera_Main ChangeTrackingTarget Player");
			Assert.Equal("Game", Get<Camera_Main>("Camera_Main").camera_Control);
			Assert.InRange(camera.position.y, 7, 9);
		}

		[Fact]
		public void ProgressIsSavedOnLeavingAndLoadedOnTheNextVisit()
		{
			StartWorld();
			Do("wait 3");
			GameObject info = Find("GameInfo_Scripts_Holder");
			info.GetComponent<GameInfo_Player_Lvls_Perks>().exp = 42;
			info.GetComponent<GameInfo_Elements_Combos>().element_1 = "Fire";
			// The MainMenu action writes all five save files listed below.
			Do("ui UI_Canvas_Player MainMenu");

			foreach (string file in new[] { "achievements.dat", "elements.dat", "playerLvlsPerksExp.dat", "tempData.dat", "playerOptions.dat" })
				Assert.True(File.Exists(Path.Combine(Data, file)), file);
			Assert.Equal(42, Saved<LevelsPerksExp>("playerLvlsPerksExp.dat").exp);

			// On the next visit, the saved exp and the first element come back from disk.
			StartWorld();
			info = Find("GameInfo_Scripts_Holder");
			Assert.Equal(42, info.GetComponent<GameInfo_Player_Lvls_Perks>().exp);
			Assert.Equal("Fire", info.GetComponent<GameInfo_Elements_Combos>().element_1);
			Assert.True(Printed("Loaded lvl, perks, and exp..."));
			NoErrors();
		}

		[Fact]
		public void PlaygroundAchievementUnlocksOnceAndIsKept()
		{
			StartWorld();
			// Two hits still give a single unlock message.
			Do("wait 3", "hit Achievement_Playground(Clone) Form_Normal(Clone)", "hit Achievement_Playground(Clone) Form_Normal(Clone)");
			Assert.Single(Host.Output, l => l == "Achievement Unlocked: Physics Playground");
			Do("ui UI_Canvas_Player MainMenu");
			// The unlock is stored in the first slot of the fire world's list.
			Assert.Equal("Physics Playground Unlocked", Saved<Achievements>("achievements.dat").world_Fire_Achievements[0]);
		}

		[Fact]
		public void TheExitPortalAppearsWhenTheBossIsGoneAndLeadsToTheSeedSave()
		{
			StartWorld();
			Do("wait 3");
			// Removing the boss spawns the exit portal 4 units above the boss chunk, plus a guide
			// arrow to the player's right.
			Object.Destroy(Find("Enemy_Boss_Tiki(Clone)"));
			Do("wait 0.1");
			GameObject portal = Find("Portal_World_Exit(Clone)");
			Vector3 chunk = Find("World_Fire_Chunk_Boss_Tiki(Clone)").transform.position;
			Assert.Equal(chunk + new Vector3(0, 4, 0), portal.transform.position);
			Assert.NotNull(GameObject.Find("Guide_Arrow(Clone)"));
			Assert.True(GameObject.Find("Guide_Arrow(Clone)").transform.position.x > Stats.gameObject_Player.transform.position.x);

			// Entering the exit portal hides the player within 0.3 s. Two seconds later, level 3
			// is loaded and the prefixed seed has been saved.
			Do("hit Portal_World_Exit(Clone) Form_Normal(Clone)", "wait 0.3");
			Assert.False(Stats.gameObject_Player.activeSelf);
			Do("wait 2");
			Assert.Equal(3, Application.loadedLevel);
			Assert.Equal("[Fire]<>123456", Saved<TempData>("tempData.dat").save_World_Seed_Temp);
		}
	}
}
