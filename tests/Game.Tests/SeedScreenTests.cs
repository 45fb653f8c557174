/*
 * Walks through the fire world's seed screens. The player chooses the world from the title, types
 * or loads a seed, and picks a difficulty that writes tempData.dat and loads the world. A played
 * seed can then be saved under a name. The screens share state only through files in the per-test
 * folder. So each test either reaches a screen from the title or writes worldFireSeeds.dat and
 * tempData.dat before starting it. A saved seed has the form "[Fire]<name>digits", and a slot
 * shows only the name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SeedScreenTests : GameTest
	{
		/// <summary>
		/// This opens world selection, clicks the fire globe, and waits briefly for the seed
		/// screen.
		/// </summary>
		void FromTitle() => Do("ui UI_Canvas_Menu_Main SelectWorld", "click Scene_World_Fire", "wait 0.1");

		void SaveSeeds(params string[] seeds)
		{
			Save("worldFireSeeds.dat", new WorldSeeds { world_Fire_Seeds_Array = seeds });
			Save("tempData.dat", new TempData { world_Selected = "Scene_World_Fire" });
		}

		static bool Enabled(string canvas) => Get<Canvas>(canvas).enabled;

		[Fact]
		public void TypedSeedEnablesGenerateOnlyForSixDigitsOrNothing()
		{
			Start("Scene_Title_Screen");
			FromTitle();
			Button generate = Get<Button>("Button_Generate_World");
			// Only exactly six digits enable Generate. A space, a letter, five digits and seven
			// digits each disable it.
			foreach (var (text, ok) in new[] { ("12 456", false), ("12a456", false), ("12345", false), ("123456", true), ("1234567", false) })
			{
				Do("ui Panel_New_World InputSeed " + text);
				Assert.Equal(ok, generate.interactable);
			}
			// A disabled button refuses; an emptied field enables it again.
			Do("ui Panel_New_World InputSeed 12a456", "ui Button_Generate_World GenerateNewWorld");
			Assert.True(Printed("Refused: Button_Generate_World can't be pressed"));
			Assert.False(Enabled("UI_Canvas_Difficulty"));
			// InputSeed with no argument empties the field, and an empty field enables Generate
			// again.
			Do("ui Panel_New_World InputSeed");
			Assert.True(generate.interactable);
			NoErrors();
			Do("ui Panel_New_World InputSeed 123456", "ui Button_Generate_World GenerateNewWorld");

			// Generating hands the seed to the difficulty menu, enables that canvas and disables
			// both seed canvases.
			Assert.Equal("123456", Get<Menu_Game_Difficulty>("UI_Canvas_Difficulty").seed_Player_Defined);
			Assert.True(Enabled("UI_Canvas_Difficulty"));
			Assert.False(Enabled("UI_Canvas_New_World"));
			Assert.False(Enabled("UI_Canvas_Load_Seed"));

			// World_Select returns to scene 0, the title.
			Do("ui Panel_New_World World_Select");
			Assert.Equal(0, Application.loadedLevel);
		}

		[Fact]
		public void DifficultyWritesTheSeedAndLaunchesTheWorld()
		{
			Start("Scene_Title_Screen");
			FromTitle();
			Do("ui Panel_New_World InputSeed 123456", "ui Panel_New_World GenerateNewWorld");
			Toggle easy = Get<Toggle>("Toggle_Difficulty_Easy"), hard = Get<Toggle>("Toggle_Difficulty_Hard");
			// Both toggles are forced on, to show that choosing difficulty 2 clears them.
			easy.isOn = hard.isOn = true;

			// Choosing difficulty 2 writes the difficulty and the seed into tempData.dat, then
			// loads the fire world.
			Do("ui UI_Canvas_Difficulty GameDifficulty 2", "wait 0.1");

			Assert.False(easy.isOn);
			Assert.False(hard.isOn);
			TempData data = Saved<TempData>("tempData.dat");
			Assert.Equal(2, data.game_Difficulty);
			Assert.Equal("123456", data.save_World_Seed_Temp);
			Assert.True(Printed("Loaded scene Scene_World_Fire"));
		}

		[Fact]
		public void CustomDifficultyBelowOneIsEasyAndBackShowsTheOtherMenus()
		{
			Start("Scene_Title_Screen");
			FromTitle();
			// DeactivateMenu undoes the canvas swap that Generate made.
			Do("ui Panel_New_World GenerateNewWorld", "ui UI_Canvas_Difficulty DeactivateMenu");
			Assert.True(Enabled("UI_Canvas_New_World"));
			Assert.True(Enabled("UI_Canvas_Load_Seed"));
			Assert.False(Enabled("UI_Canvas_Difficulty"));

			// A custom difficulty of 0 becomes 1, and the world scene, index 2, is loaded.
			Do("ui UI_Canvas_Difficulty CustomGameDifficulty 0");
			Assert.Equal(1, Saved<TempData>("tempData.dat").game_Difficulty);
			Assert.Equal(2, Application.loadedLevel);

			// An empty or non-numeric difficulty is no difficulty: the easiest.
			Start("Scene_Title_Screen");
			FromTitle();
			Do("ui UI_Canvas_Difficulty CustomGameDifficulty");
			Assert.Equal(1, Saved<TempData>("tempData.dat").game_Difficulty);
			Assert.Equal(2, Application.loadedLevel);
		}

		[Fact]
		public void FirstVisitCreatesAnEmptySeedFile()
		{
			Save("tempData.dat", new TempData { world_Selected = "Scene_World_Fire" });
			// With no seeds file, opening the load screen writes one with an empty array. Empty
			// slots read "Save Slot".
			Start("Scene_Seed_Load");
			Assert.Empty(Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array);
			Assert.Equal("Save Slot", Get<Text>("UI_Canvas_Load_Seed/Button_1/Text").text);
			NoErrors();
		}

		[Fact]
		public void SavedSeedsPageLoadAndDelete()
		{
			// This creates seven seeds, "[Fire]<World i>" followed by six copies of i, for i from
			// 1 to 7. Each page holds five.
			SaveSeeds(Enumerable.Range(1, 7).Select(i => $"[Fire]<World {i}>{i}{i}{i}{i}{i}{i}").ToArray());
			Start("Scene_Seed_Load");
			string Slot(int n) => Get<Text>($"UI_Canvas_Load_Seed/Button_{n}/Text").text;
			Assert.Equal(new[] { "World 1", "World 2", "World 3", "World 4", "World 5" }, Enumerable.Range(1, 5).Select(Slot));

			// Next shows World 6, World 7 and then an empty slot. Prev returns to the first page.
			Do("ui UI_Canvas_Load_Seed UpdateSaveSlots Next");
			Assert.Equal(new[] { "World 6", "World 7", "Save Slot" }, Enumerable.Range(1, 3).Select(Slot));
			Do("ui UI_Canvas_Load_Seed UpdateSaveSlots Prev");
			Assert.Equal("World 1", Slot(1));

			// With nothing selected, Delete removes nothing.
			Do("ui Button_Delete_World DeleteWorld");
			Assert.Equal(7, Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array.Length);
			// Slot 2 holds World 2, so loading it passes "222222" to the difficulty menu.
			Do("ui UI_Canvas_Load_Seed SetLoadWorld 2", "ui Button_Load_World LoadWorld");
			Assert.True(Get<Button>("Button_Load_World").interactable);
			Assert.Equal("222222", Get<Menu_Game_Difficulty>("UI_Canvas_Difficulty").seed_Player_Defined);
			Assert.True(Enabled("UI_Canvas_Difficulty"));

			// Delete removes only the selected entry, and the rest move up, so World 3 now shows
			// in slot 2.
			Do("ui Button_Delete_World DeleteWorld");
			string[] left = Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array;
			Assert.Equal(6, left.Length);
			Assert.DoesNotContain("[Fire]<World 2>222222", left);
			Assert.Equal("World 3", Slot(2));
			// The selection goes with its page, and a slot with no seed selects nothing.
			Assert.False(Get<Button>("Button_Delete_World").interactable);
			// The second page holds World 7 followed by empty slots. Selecting empty slot 3 leaves
			// Load disabled.
			Do("ui UI_Canvas_Load_Seed UpdateSaveSlots Next", "ui UI_Canvas_Load_Seed SetLoadWorld 3");
			Assert.Equal(new[] { "World 7", "Save Slot" }, Enumerable.Range(1, 2).Select(Slot));
			Assert.False(Get<Button>("Button_Load_World").interactable);
			NoErrors();
		}

		[Fact]
		public void PlayedSeedIsSavedUnderAValidNameAndListed()
		{
			// The played seed has an empty name, "[Fire]<>123456".
			Save("tempData.dat", new TempData { save_World_Seed_Temp = "[Fire]<>123456", world_Selected = "Scene_World_Fire" });
			Start("Scene_Seed_Save");
			Button save = Get<Button>("Button_Save");
			Text error = Get<Text>("Text_Error_Text");

			// A name containing angle brackets, which mark the name in a saved seed, disables
			// Save, shows the error and saves nothing.
			Do("ui UI_Canvas_Save_Seed EnableSaveButton Lava <Run>", "ui Button_Save SaveSeed");
			Assert.False(save.interactable);
			Assert.True(error.enabled);
			Assert.Empty(Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array);
			// An empty name disables Save without showing the error.
			Do("ui UI_Canvas_Save_Seed EnableSaveButton");
			Assert.False(save.interactable);
			Assert.False(error.enabled);
			Do("ui UI_Canvas_Save_Seed EnableSaveButton Lava Run");
			Assert.True(save.interactable);
			Assert.False(error.enabled);

			// Saving puts the name into the seed and returns to the title. The load screen then
			// lists it in slot 1.
			Do("ui Button_Save SaveSeed");
			Assert.Equal(new[] { "[Fire]<Lava Run>123456" }, Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array);
			Assert.Equal(0, Application.loadedLevel);

			FromTitle();
			Assert.Equal("Lava Run", Get<Text>("UI_Canvas_Load_Seed/Button_1/Text").text);
			NoErrors();
		}

		[Fact]
		public void QuitLeavesWithoutSaving()
		{
			Save("tempData.dat", new TempData { save_World_Seed_Temp = "[Fire]<>123456" });
			Start("Scene_Seed_Save");
			// Quit returns to the title, and the seeds file it leaves is empty.
			Do("ui UI_Canvas_Save_Seed EnableSaveButton Lava", "ui UI_Canvas_Save_Seed Quit");
			Assert.Empty(Saved<WorldSeeds>("worldFireSeeds.dat").world_Fire_Seeds_Array);
			Assert.Equal(0, Application.loadedLevel);
		}
	}
}
