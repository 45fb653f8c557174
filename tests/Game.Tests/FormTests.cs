/*
 * Checks every form from the combo table. Each test builds its form with Become, attacks a fire
 * spawner named Target that has 50 health, and checks the mana left and the health the spawner
 * lost in units of Stats.damage_Amount. It then calls MovesJumpsAndShows for movement, jumping,
 * HUD info and on-body damage text, status word and ice effect. Become must run first, since it
 * sets the form and target fields the other checks read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	// Each form: its attack spends mana and damages a spawner in reach; it moves, jumps and shows its info.
	public class FormTests : GameTest
	{
		/// <summary>
		/// The player's form after Become switches into it.
		/// </summary>
		GameObject form;
		GameObject target;

		/// <summary>
		/// Read fresh, so it reflects every hit so far.
		/// </summary>
		float TargetHealth => target.GetComponent<Element_Spawner_Fire>().health;

		// The player in the world turned into the form that two elements make, and a spawner beside it.
		void Become(string first, string second, float targetX = 3, float targetY = 0)
		{
			StartWorld(wait: 3);
			// An empty name keeps the slot empty, so ("", "") gives the normal form.
			Combos.element_1 = first == "" ? "" : "Element_" + first;
			Combos.element_2 = second == "" ? "" : "Element_" + second;
			Combos.CheckCombo(Combos.element_1, Combos.element_2);
			// The 0.5 s wait lets the switch finish before the form is read from Stats.
			Do("press Action", "wait 0.5");
			form = Stats.gameObject_Player;
			// The target sits targetX and targetY from the form, in reach of that form's attack.
			target = Place("Prefabs/Elements/Element_Spawners/Element_Spawner_Fire", form.transform.position + new Vector3(targetX, targetY, 0), "Target");
			Do("wait 0.1");
			Stats.health_Max = 1000;
		}

		// Moving right and jumping act on its Rigidbody; its info reaches the HUD; damage numbers, status words and particles show on it.
		void MovesJumpsAndShows(string info)
		{
			Do("wait 1.1");
			Vector3 before = form.transform.position;
			// Either a moved position or a rightward velocity passes, since two presses may not
			// yet show as movement.
			Do("ui UI_Canvas_Player ButtonMoveRight", "ui UI_Canvas_Player ButtonMoveRight");
			Assert.True(form.transform.position.x > before.x || form.GetComponent<Rigidbody>().velocity.x > 0, "moves");
			Stats.jump_Toggle = false;
			Do("ui UI_Canvas_Player ButtonMoveJump");
			Assert.True(form.GetComponent<Rigidbody>().velocity.y > 0, "jumps");

			Assert.Contains(info, Find("UI_Canvas_Player").transform.Find("Panel_Form_Info/Text_Form_Info").GetComponent<Text>().text);
			// A Fire hit of 12 shows a red (1, 0, 0) number. A "Burned" word and Ice particles
			// with the ice block must also appear on the form, and the number is gone after 2.1 s.
			Do($"ui {form.name} GetUIDamageInfo Fire Normal | 12", $"ui {form.name} GetUIStatusInfo Burned", $"ui {form.name} StatusParticles Ice True");
			Text number = form.transform.Find("UI_Canvas/Text_Damage_Number(Clone)").GetComponent<Text>();
			Assert.Equal("12", number.text);
			Assert.Equal(new Color(1, 0, 0), number.color);
			Assert.Equal("Burned", form.transform.Find("UI_Canvas/Text_Damage_Status(Clone)").GetComponent<Text>().text);
			Assert.True(form.transform.Find("Particle_System_Form_Normal_Status_Ice").GetComponent<ParticleSystem>().isPlaying);
			Assert.True(form.transform.Find("Effect_Ice_Block").gameObject.activeSelf);
			Do("wait 2.1");
			Assert.Null(form.transform.Find("UI_Canvas/Text_Damage_Number(Clone)"));
			NoErrors();
		}

		[Fact]
		public void NormalShootsAProjectile()
		{
			// A tap costs 10 of the mana, and the projectile flies toward positive x. Its hit
			// takes one damage_Amount.
			Become("", "");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			GameObject projectile = Find("Form_Normal_Projectile(Clone)");
			Assert.True(projectile.GetComponent<Rigidbody>().velocity.x > 0);
			Do("hit Form_Normal_Projectile(Clone) Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Normal Form");
		}

		[Fact]
		public void EngulfBurnsWhatItTouches()
		{
			// Target is 1 away. Holding for 0.3 s spends mana and burns the target twice, so it
			// loses 2 × damage_Amount.
			Become("Fire", "", targetX: 1);
			Do("hold Target", "wait 0.3", "release");
			Assert.True(Stats.mana_Current < 100);
			Assert.Equal(50 - 2 * Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Engulf");
		}

		[Fact]
		public void NovaExplodesAfterASecond()
		{
			Become("Fire", "Fire", targetX: 3);
			Do("touch Target");
			// The tap drops mana to 50. A second tap during the charge spends nothing and does no
			// damage.
			Assert.Equal(50, Stats.mana_Current);
			// A tap during the charge starts no second attack.
			Do("touch Target");
			Assert.Equal(50, Stats.mana_Current);
			Assert.Equal(50, TargetHealth);
			// After 1.1 s the explosion has happened: damage_Amount reads 50 and the target is
			// destroyed.
			Do("wait 1.1");
			Assert.Equal(50, Stats.damage_Amount);
			Assert.False(target);
			MovesJumpsAndShows("Nova");
		}

		[Fact]
		public void SteamJetDamagesWhileHeld()
		{
			Become("Fire", "Water", targetX: 4);
			// Held for 0.6 s, the jet hits twice: 50 - 2 × damage_Amount.
			Do("hold Target", "wait 0.6", "release");
			Assert.True(Stats.mana_Current < 100);
			Assert.Equal(50 - 2 * Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Steam Jet");
		}

		[Fact]
		public void BlazeCreeperBurnsAlongItsVine()
		{
			Become("Fire", "Plant", targetX: 5);
			// Target is 5 away. A 0.1 s hold leaves mana at 80 and does some damage along the
			// vine.
			Do("hold Target", "wait 0.1", "release");
			Assert.Equal(80, Stats.mana_Current);
			Assert.True(TargetHealth < 50);
			MovesJumpsAndShows("Blaze Creeper");
		}

		[Fact]
		public void VineWhipLashesWhatTheVineMeets()
		{
			Become("Plant", "");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			// The vine meeting Target deals one damage_Amount.
			Do("hit Form_Plant_VineWhip_Vine Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			// A finger held down with one touch on the screen.
			Do("hold 300 500", "wait 2", "release");
			MovesJumpsAndShows("Vine Whip");
		}

		[Fact]
		public void ThornTrapIsLaidWhereTapped()
		{
			Become("Plant", "Plant");
			Do("touch Target");
			// A tap costs 5 of the mana. The trap is laid at Target's x, to 1 decimal.
			Assert.Equal(95, Stats.mana_Current);
			GameObject trap = Find("Form_Plant_ThornTrap_Attack(Clone)");
			Assert.Equal(target.transform.position.x, trap.transform.position.x, 1);
			Do("hit Form_Plant_ThornTrap_Attack(Clone) Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			// Facing left turns the body about.
			Do("axis Horizontal -1");
			// A half turn about y has a quaternion y of sin(180° / 2) = 1, so its absolute value
			// is 1 whichever way it turned.
			Assert.Equal(1, System.Math.Abs(form.transform.Find("Form_Plant_ThornTrap_Body").localRotation.y), 5);
			Do("hold 300 500", "wait 2", "release");
			MovesJumpsAndShows("Thorn Trap");
		}

		[Fact]
		public void WaterBurstSplashesAround()
		{
			Become("Water", "");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			// One burst hit deals one damage_Amount.
			Do("hit Form_Water_WaterBurst_Projectile(Clone) Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Water Burst");
		}

		[Fact]
		public void TidalWaveRollsIn()
		{
			Become("Water", "Water");
			Do("touch Target");
			// A tap drops mana to 50, and the wave's hit deals one damage_Amount.
			Assert.Equal(50, Stats.mana_Current);
			GameObject wave = Find("Form_Water_TidalWave_Projectile(Clone)");
			Do("hit Form_Water_TidalWave_Projectile(Clone) Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Tidal Wave");
		}

		[Fact]
		public void GrowthHealsWhileHeld()
		{
			Become("Water", "Plant");
			// Starting from 50 health, a 1.1 s hold heals 2 × damage_Amount and leaves mana at 80.
			Stats.health_Current = 50;
			Do("hold Target", "wait 1.1", "release");
			Assert.Equal(50 + 2 * Stats.damage_Amount, Stats.health_Current);
			Assert.Equal(80, Stats.mana_Current);
			// A heal cut short as the form is put away (a boss's entrance does) is over when it comes back.
			Do("hold Target");
			// The form is hidden mid-hold and shown again after release. The shared checks must
			// then still pass.
			form.SetActive(false);
			Do("release", "wait 0.1");
			form.SetActive(true);
			MovesJumpsAndShows("Growth");
		}

		[Fact]
		public void ArcaneElementalPulsesTowardTheTap()
		{
			Become("Arcane", "");
			// The pulse damages Target on the tap alone, with no hit needed, and costs 10 of the
			// mana.
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Arcane Elemental");
		}

		[Fact]
		public void PureArcaneBeamsWhileHeld()
		{
			Become("Arcane", "Arcane");
			// A 0.4 s hold spends mana and deals one damage_Amount.
			Do("hold Target", "wait 0.4", "release");
			Assert.True(Stats.mana_Current < 100);
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Pure Arcane");
		}

		[Fact]
		public void PhoenixShootsFireArrows()
		{
			Become("Fire", "Arcane");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			// One fire arrow hit deals one damage_Amount after a tap costing 10 of the mana.
			Do("hit Form_FireArcane_PhoenixElemental_Attack_FireArrow(Clone) Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Phoenix");
		}

		[Fact]
		public void ForestElementalStrikesWhatItsAttackMeets()
		{
			Become("Plant", "Arcane");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			// The attack meets Target twice, yet the spawner loses one damage_Amount in all.
			Do("hit Form_PlantArcane_ForestElemental_Attack Target", "hit Form_PlantArcane_ForestElemental_Attack Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Forest Elemental");
		}

		[Fact]
		public void SeaElementalStrikesWhatItsAttackMeets()
		{
			Become("Water", "Arcane");
			Do("touch Target");
			Assert.Equal(90, Stats.mana_Current);
			// The attack meets Target twice, yet the spawner loses one damage_Amount in all.
			Do("hit Form_WaterArcane_SeaElemental_Attack Target", "hit Form_WaterArcane_SeaElemental_Attack Target");
			Assert.Equal(50 - Stats.damage_Amount, TargetHealth);
			MovesJumpsAndShows("Sea Elemental");
		}
	}
}
