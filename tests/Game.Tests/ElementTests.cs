/*
 * Checks elements and the combo slots. The tests cover breaking a spawner into an element, picking
 * an element up into a slot, the form each slot pair gives through CheckCombo, switching into the
 * combo form with Action, refusing a form where there is no room, and dropping a slotted element.
 * Tests set the Combos slot strings and the Perks arrays directly, call CheckCombo to refresh
 * Combos.combo, then press Action or a slot button. Slot 1 pairs with index 0 of
 * element_Stats_Array and element_Rarity_Array, and slot 2 with index 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ElementTests : GameTest
	{
		/// <summary>
		/// Looked up anew on every access.
		/// </summary>
		GameInfo_Player_Element_Perks Perks => Get<GameInfo_Player_Element_Perks>("GameInfo_Scripts_Holder");

		[Fact]
		public void BrokenSpawnerReleasesItsElementWithStats()
		{
			StartWorld(wait: 3);
			GameObject spawner = Place("Prefabs/Elements/Element_Spawners/Element_Spawner_Fire", new Vector3(4, 8, 0), "Spawner");
			// The "30" in the string is not what is taken. The spawner loses Stats.damage_Amount
			// from its 50, and its red channel is health / 100. For example, damage_Amount 10
			// gives 40 health and red 0.4, compared to 3 decimals.
			Do("wait 0.1", "ui Spawner HazardDamage Normal Normal|30");
			float health = 50 - Stats.damage_Amount;
			Assert.Equal(health, spawner.GetComponent<Element_Spawner_Fire>().health);
			Assert.Equal(health / 100, spawner.GetComponent<Renderer>().material.color.r, 3);
			// Status damage leaves the spawner's health unchanged.
			Do("ui Spawner HazardDamage Status|Fire|3|3");
			Assert.Equal(health, spawner.GetComponent<Element_Spawner_Fire>().health);

			// The second hit breaks the spawner. It releases a Fire element at the spawner's x of
			// 4, with its info filled in (no "NAME" placeholder) and its rarity sprite in
			// element_Rarity.
			Do("ui Spawner HazardDamage Normal Normal|30", "wait 0.1");
			Assert.False(spawner);
			GameObject element = Find("Element_Fire");
			Assert.Equal(4, element.transform.position.x);
			Text info = element.transform.Find("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent<Text>();
			Assert.DoesNotContain("NAME", info.text);
			Assert.Equal(element.GetComponent<Element_Fire>().element_Rarity, element.transform.Find("Sprite_Rarity").GetComponent<Renderer>().material.color);
			Assert.NotNull(GameObject.Find("Particle_System_Enemy_Destroyed(Clone)"));
			NoErrors();
		}

		[Fact]
		public void DoubleTapPicksUpAnElementIntoTheSlots()
		{
			StartWorld(wait: 3);
			GameObject element = Place("Prefabs/Elements/Element_Fire", new Vector3(3, 8, 0), "Element_Fire(Clone)");
			// GenerateStats fills element_Stats, which is read here so the picked-up copy can be
			// compared with it.
			element.SendMessage("GenerateStats");
			string stats = element.GetComponent<Element_Fire>().element_Stats;
			// After 1.5 s, two quick touches pick the element up. It is destroyed, goes into slot
			// 1 with its stats at index 0, gets a UI icon under the slot button, and the combo
			// becomes Engulf.
			Do("wait 1.5", "touch Element_Fire", "touch Element_Fire", "wait 0.1");

			Assert.False(element);
			Assert.Equal("Element_Fire", Combos.element_1);
			Assert.Equal(stats, Perks.element_Stats_Array[0]);
			Assert.Equal("Element_Fire_UI(Clone)", Find("Button_Element_1").transform.GetChild(0).name);
			Assert.Equal("Form_Fire_Engulf", Combos.combo.name);
			NoErrors();
		}

		[Fact]
		public void EveryPairAndSingleGivesItsForm()
		{
			StartWorld(wait: 0.1f);
			// Rows are (first, second, expected form). Order does not matter, so Fire with Water
			// and Water with Fire both give SteamJet. An empty slot is skipped, so ("", Water)
			// matches (Water, ""), and two empty slots give Form_Normal.
			var table = new (string, string, string)[]
			{
				("Fire", "", "Form_Fire_Engulf"), ("Water", "", "Form_Water_WaterBurst"), ("Plant", "", "Form_Plant_VineWhip"), ("Arcane", "", "Form_Arcane_ArcaneElemental"),
				("Fire", "Fire", "Form_Fire_Nova"), ("Fire", "Water", "Form_FireWater_SteamJet"), ("Fire", "Plant", "Form_FirePlant_BlazeCreeper"), ("Fire", "Arcane", "Form_FireArcane_PhoenixElemental"),
				("Water", "Fire", "Form_FireWater_SteamJet"), ("Water", "Water", "Form_Water_TidalWave"), ("Water", "Plant", "Form_WaterPlant_Growth"), ("Water", "Arcane", "Form_WaterArcane_SeaElemental"),
				("Plant", "Fire", "Form_FirePlant_BlazeCreeper"), ("Plant", "Water", "Form_WaterPlant_Growth"), ("Plant", "Plant", "Form_Plant_ThornTrap"), ("Plant", "Arcane", "Form_PlantArcane_ForestElemental"),
				("Arcane", "Fire", "Form_FireArcane_PhoenixElemental"), ("Arcane", "Water", "Form_WaterArcane_SeaElemental"), ("Arcane", "Plant", "Form_PlantArcane_ForestElemental"), ("Arcane", "Arcane", "Form_Arcane_PureArcaneElemental"),
				("", "Water", "Form_Water_WaterBurst"), ("", "", "Form_Normal"),
			};
			foreach (var (first, second, form) in table)
			{
				// An empty name stays empty rather than becoming "Element_".
				string e1 = first == "" ? "" : "Element_" + first, e2 = second == "" ? "" : "Element_" + second;
				Combos.CheckCombo(e1, e2);
				Assert.Equal(form, Combos.combo.name);
			}
		}

		[Fact]
		public void ActionSwitchesToTheComboFormAndSwapsTheSets()
		{
			// From the title, as the game runs: 30 frames a second, so a frame may hold two physics steps.
			Start("Scene_Title_Screen");
			Do("ui Button_Quick_Play QuickPlay", "wait 3");
			Stats.gameObject_Player.transform.position = new Vector3(2, 8, 0);
			GameObject normal = Stats.gameObject_Player;
			Combos.element_1 = "Element_Fire";
			// Slot 1's stats string is "Steady | Damage | 3", which adds 3 to the form's damage
			// (10 + 3 below).
			Perks.element_Stats_Array[0] = "Steady | Damage | 3";
			Combos.CheckCombo(Combos.element_1, Combos.element_2);

			Do("press Action", "wait 0.2");

			// The old normal form is destroyed and Engulf spawns at the same x of 2. The set
			// switches to 2, Fire moves from element_1 to element_3, and the combo falls back to
			// Normal for the emptied set.
			Assert.False(normal);
			GameObject engulf = Stats.gameObject_Player;
			Assert.Equal("Form_Fire_Engulf(Clone)", engulf.name);
			Assert.Equal(2, engulf.transform.position.x);
			Assert.Equal(2, Combos.element_Set);
			Assert.Equal("Element_Fire", Combos.element_3);
			Assert.Equal("", Combos.element_1);
			Assert.Equal("Form_Normal", Combos.combo.name);
			Assert.Equal(10 + 3, Stats.damage_Amount);
			Assert.Contains("Engulf", Find("UI_Canvas_Player").transform.Find("Panel_Form_Info/Text_Form_Info").GetComponent<Text>().text);
			// Each press switches once, whatever physics steps its frame holds.
			Do("press Action", "wait 0.2");
			// The second press returns to set 1 and the normal form.
			Assert.Equal(1, Combos.element_Set);
			Assert.Equal("Form_Normal(Clone)", Stats.gameObject_Player.name);
			NoErrors();
		}

		[Fact]
		public void NoRoomPutsTheNormalFormBack()
		{
			StartWorld(wait: 3);
			// A spawner placed at y 10.5 acts as a ceiling above the player, leaving no room for
			// Engulf.
			Place("Prefabs/Elements/Element_Spawners/Element_Spawner_Fire", new Vector3(0, 10.5f, 0), "Ceiling");
			Combos.element_1 = "Element_Fire";
			Combos.CheckCombo(Combos.element_1, Combos.element_2);

			Do("press Action", "wait 0.2");

			// The player stays in the normal form, and the spawn-fail text shows for under 2 s.
			Assert.Equal("Form_Normal(Clone)", Stats.gameObject_Player.name);
			Assert.NotNull(GameObject.Find("Text_Spawn_Fail(Clone)"));
			Do("wait 2");
			Assert.Null(GameObject.Find("Text_Spawn_Fail(Clone)"));

			// Nor where it would start inside something.
			GameObject.Find("Ceiling").transform.position = Stats.gameObject_Player.transform.position;
			// The slot is refilled and the combo rechecked before the second press.
			Combos.element_1 = "Element_Fire";
			Combos.CheckCombo(Combos.element_1, Combos.element_2);
			Do("press Action", "wait 0.2");
			Assert.NotNull(GameObject.Find("Text_Spawn_Fail(Clone)"));
		}

		[Fact]
		public void DroppedElementCarriesItsStatsAndLeavesTheSlot()
		{
			StartWorld(wait: 3);
			Combos.element_1 = "Element_Water";
			Perks.element_Stats_Array[0] = "Steady | Speed | 2";
			// Slot 1 holds Water with its stats and a green rarity at index 0.
			Perks.element_Rarity_Array[0] = Color.green;

			// The slot button drops the element at the player's x with those stats and that
			// colour, and it clears the slot and its stats entry.
			Do("press Element_Slot_1", "wait 0.1");

			GameObject dropped = Find("Element_Water");
			Assert.Equal(Stats.gameObject_Player.transform.position.x, dropped.transform.position.x);
			Assert.Equal("Steady | Speed | 2", dropped.GetComponent<Element_Water>().element_Stats);
			Assert.Equal(Color.green, dropped.transform.Find("Sprite_Rarity").GetComponent<Renderer>().material.color);
			Assert.Equal("", Combos.element_1);
			Assert.Equal("", Perks.element_Stats_Array[0]);

			Combos.element_2 = "Element_Plant";
			// Slot 2 is dropped through DropElement with the argument 2, reading stats index 1.
			Perks.element_Stats_Array[1] = " | No Bonus | ";
			Do("ui UI_Canvas_Player DropElement 2", "wait 0.1");
			Assert.Equal("", Combos.element_2);
			Assert.NotNull(GameObject.Find("Element_Plant"));
			NoErrors();
		}
	}
}
