/*
 * Checks combat in a running fire world. It covers the damage the player takes by attack element
 * and form, status effects with their timers, sound and particles, floating damage text, each fire
 * enemy's attack, hit and death, enemy waking and mouse-over info, and the boss fight from its
 * entrance to its defeat. Each test starts a world with StartWorld(wait: 3), then alternates
 * command strings and waits with assertions on Stats, components and objects found by name. Enemy
 * places an enemy holder and returns its woken body, and Solve passes a damage string to
 * DamageSolver on the scripts holder. Most tests end with NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CombatTests : GameTest
	{
		GameObject Player => Stats.gameObject_Player;
		/// <summary>
		/// Fetched anew on every access, so each read uses the component present at that moment.
		/// </summary>
		GameInfo_Player_Lvls_Perks Levels => Get<GameInfo_Player_Lvls_Perks>("GameInfo_Scripts_Holder");

		// An enemy holder placed beside the player, woken by its culling.
		GameObject Enemy(string name, float x = 5)
		{
			// The holder is offset x units along world x from the player and named name +
			// "_Holder", which is the name the death tests look up to confirm the enemy is gone.
			GameObject holder = Place("Prefabs/Worlds/World_Fire/Enemies/" + name, Player.transform.position + new Vector3(x, 0, 0), name + "_Holder");
			// The 0.1 s wait lets the holder's culling activate its body before the check below.
			Do("wait 0.1");
			// The body is the holder's first child, and the test fails here if it was not woken.
			GameObject body = holder.transform.GetChild(0).gameObject;
			Assert.True(body.activeSelf);
			return body;
		}

		/// <summary>
		/// The damage string takes two shapes: "Element | amount" for a hit, or "Status Element
		/// amount Time seconds" for a status effect.
		/// </summary>
		void Solve(string damage) => Do("ui GameInfo_Scripts_Holder DamageSolver " + damage);

		[Fact]
		public void DamageOnThePlayerFollowsItsFormsWeaknesses()
		{
			StartWorld(wait: 3);
			Vector3 camera = Find("Camera_Main").transform.position;
			// The player starts in the normal form, so Fire 10 lands in full (100 to 90), shows
			// "10" above the player and moves the camera.
			Solve("Fire | 10");
			Assert.Equal(90, Stats.health_Current);
			Assert.Equal("10", Player.transform.Find("UI_Canvas/Text_Damage_Number(Clone)").GetComponent<Text>().text);
			Assert.NotEqual(camera, Find("Camera_Main").transform.position);

			// Setting damage_Type stands the player in another form. Plant takes Fire doubled (90
			// - 20 = 70), Water takes it halved (70 - 5 = 65), and Arcane takes Arcane doubled (65
			// - 20 = 45).
			Stats.damage_Type = "Plant Normal";
			Solve("Fire | 10");
			Assert.Equal(70, Stats.health_Current);
			Stats.damage_Type = "Water Normal";
			Solve("Fire | 10");
			Assert.Equal(65, Stats.health_Current);
			Stats.damage_Type = "Arcane Normal";
			Solve("Arcane | 10");
			Assert.Equal(45, Stats.health_Current);

			// At 20 health Rock 5 lands in full (15), and the screen tint's red channel reads 0.7.
			Stats.health_Current = 20;
			Solve("Rock | 5");
			Assert.Equal(15, Stats.health_Current);
			Assert.Equal(0.7f, Find("Sprite_Camera_Effects").GetComponent<Renderer>().material.color.r);

			// While is_Attacking is set, the same hit leaves health at 15.
			Stats.is_Attacking = true;
			Solve("Rock | 5");
			Assert.Equal(15, Stats.health_Current);
			NoErrors();
		}

		[Fact]
		public void StatusEffectsBurnFreezeAndSpareArcaneForms()
		{
			StartWorld(wait: 3);
			// A burn of 5 for 3 seconds shows "Burned", fire particles and a looping burning
			// sound.
			Solve("Status Fire 5 Time 3");
			Assert.Equal("Burned", Player.transform.Find("UI_Canvas/Text_Damage_Status(Clone)").GetComponent<Text>().text);
			Assert.True(Player.transform.Find("Particle_System_Form_Normal_Status_Fire").GetComponent<ParticleSystem>().isPlaying);
			AudioSource sound = Get<AudioSource>("Camera_Main");
			Assert.Equal("Effect_Burning", sound.clip.name);
			Assert.True(sound.loop);
			// After 3.1 s the burn has cost 15, which is 5 times 3, and the particles and sound
			// have stopped.
			Do("wait 3.1");
			Assert.Equal(85, Stats.health_Current);
			Assert.False(Player.transform.Find("Particle_System_Form_Normal_Status_Fire").GetComponent<ParticleSystem>().isPlaying);
			Assert.False(sound.isPlaying);

			// An ice status of 0 damage for 2 seconds freezes the player in an ice block until it
			// runs out.
			Solve("Status Ice 0 Time 2");
			Assert.True(Stats.immobile);
			Assert.True(Player.transform.Find("Effect_Ice_Block").gameObject.activeSelf);
			Do("wait 2.1");
			Assert.False(Stats.immobile);

			// An Arcane form is spared poison, so no status is in effect a second later and no
			// status word is shown.
			Stats.damage_Type = "Arcane Normal";
			Solve("Status Poison 5 Time 3");
			Do("wait 1");
			Assert.False(Get<GameInfo_Player_Dmg_Calc>("GameInfo_Scripts_Holder").is_Affected);
			Assert.Null(Player.transform.Find("UI_Canvas/Text_Damage_Status(Clone)"));
			NoErrors();
		}

		[Fact]
		public void DamageNumbersAndStatusWordsTakeTheirColoursAndGo()
		{
			StartWorld(wait: 3);
			// A Water hit colours its number blue (0, 0, 1), and "Poisoned" is coloured purple
			// (0.5, 0, 1).
			Do($"ui {Player.name} GetUIDamageInfo Water Normal | 7", $"ui {Player.name} GetUIStatusInfo Poisoned");
			Text number = Player.transform.Find("UI_Canvas/Text_Damage_Number(Clone)").GetComponent<Text>();
			Text status = Player.transform.Find("UI_Canvas/Text_Damage_Status(Clone)").GetComponent<Text>();
			Assert.Equal("7", number.text);
			Assert.Equal(new Color(0, 0, 1), number.color);
			Assert.Equal(new Color(0.5f, 0, 1), status.color);
			// Both texts are destroyed within 2.1 s. A destroyed Unity object converts to false,
			// which is what the asserts test.
			Do("wait 2.1");
			Assert.False(number);
			Assert.False(status);
		}

		[Fact]
		public void TouchFireballHopsHitsTakesDamageAndDies()
		{
			StartWorld(wait: 3);
			// Placed 2 to the player's right.
			GameObject fireball = Enemy("Enemy_Touch_Fireball", 2);
			Enemy_Touch_Fireball script = fireball.GetComponent<Enemy_Touch_Fireball>();
			Assert.Equal(100, script.health);
			Assert.Contains("Damage: 10", fireball.transform.Find("UI_Canvas/Panel_Mouse_Over/Text_Enemy_Info").GetComponent<Text>().text);

			// Contact with the player makes the fireball hop upward and costs the player at least
			// its 10 damage.
			Do($"hit {fireball.name} Form_Normal(Clone)");
			Assert.True(fireball.GetComponent<Rigidbody>().velocity.y > 0);
			Assert.True(Stats.health_Current <= 90);

			// Water doubles 10 to 20 (100 to 80) and Plant halves it to 5 (80 to 75). The health
			// bar follows, and the newest canvas child is the "5" damage number.
			Do($"ui {fireball.name} HazardDamage Water Normal|10");
			Assert.Equal(80, script.health);
			Do($"ui {fireball.name} HazardDamage Plant Normal|10");
			Assert.Equal(75, script.health);
			Assert.Equal(75, fireball.transform.Find("UI_Canvas/Slider_Health_Bar").GetComponent<Slider>().value);
			Transform canvas = fireball.transform.Find("UI_Canvas");
			Assert.Equal("5", canvas.GetChild(canvas.childCount - 1).GetComponent<Text>().text);

			Do($"ui {fireball.name} HazardDamage Status|Ice|0|2");
			Assert.True(fireball.transform.Find("Effect_Ice_Block").gameObject.activeSelf);

			// Experience is read before the killing blow so the gain of 20 can be checked.
			int exp = Levels.exp;
			Do($"ui {fireball.name} HazardDamage Normal Normal|100", "wait 0.1");
			Assert.Equal(exp + 20, Levels.exp);
			Assert.Equal("+20 EXP", Find("Text_Exp_Lvl(Clone)").GetComponent<Text>().text);
			Assert.NotNull(GameObject.Find("Particle_System_Enemy_Destroyed(Clone)"));
			Assert.Null(GameObject.Find("Enemy_Touch_Fireball_Holder"));
			NoErrors();
		}

		[Fact]
		public void SpitfireShootsProjectilesThatHitThePlayerOrOtherEnemies()
		{
			StartWorld(wait: 3);
			// Contact with the player at 4 to its right makes the spitfire shoot a projectile that
			// moves toward negative x.
			GameObject spitfire = Enemy("Enemy_Ranged_Spitfire", 4);
			Do($"hit {spitfire.name} Form_Normal(Clone)");
			GameObject projectile = Find("Enemy_Ranged_Spitfire_Projectile(Clone)");
			Assert.True(projectile.GetComponent<Rigidbody>().velocity.x < 0);
			// The projectile deals 4 to the player and is destroyed on the hit.
			Do("hit Enemy_Ranged_Spitfire_Projectile(Clone) Form_Normal(Clone)");
			Assert.Equal(100 - 4, Stats.health_Current);
			Assert.False(projectile);

			GameObject boil = Enemy("Enemy_Fast_FlashBoil", -4);
			// A spitfire projectile is placed on a FlashBoil and given a Fire status of 4. The
			// FlashBoil takes half, 4 / 2 = 2 in integer division, so its 50 health drops to 48.
			GameObject status = Place("Prefabs/Worlds/World_Fire/Enemy_Projectiles/Enemy_Ranged_Spitfire_Projectile", boil.transform.position, "Status_Projectile");
			status.SendMessage("UpdateProjectileStats", "Status Fire | 4");
			Do($"hit Status_Projectile {boil.name}");
			Assert.Equal(50 - 4 / 2, boil.GetComponent<Enemy_Fast_FlashBoil>().health);
			NoErrors();
		}

		[Fact]
		public void FirecrackerWalksUpAndExplodes()
		{
			StartWorld(wait: 3);
			GameObject firecracker = Enemy("Enemy_Explosive_Firecracker", 5);
			// First contact at 5 away makes the firecracker walk toward negative x. Health is then
			// reset so the blast can be measured alone.
			Do($"hit {firecracker.name} Form_Normal(Clone)");
			Assert.True(firecracker.GetComponent<Rigidbody>().velocity.x < 0);
			Stats.health_Current = 100;

			// Moved to 1.5 from the player, the next contact detonates it. That costs at least 30,
			// knocks the player toward negative x, moves the camera and removes the holder.
			firecracker.transform.position = Player.transform.position + new Vector3(1.5f, 0, 0);
			Vector3 camera = Find("Camera_Main").transform.position;
			Do($"hit {firecracker.name} Form_Normal(Clone)", "wait 0.1");
			Assert.True(Stats.health_Current <= 100 - 30);
			Assert.True(Player.GetComponent<Rigidbody>().velocity.x < 0);
			Assert.NotEqual(camera, Find("Camera_Main").transform.position);
			Assert.Null(GameObject.Find("Enemy_Explosive_Firecracker_Holder"));
			NoErrors();
		}

		[Fact]
		public void FlashBoilLungesAndItsSteamBurnsAtEveryLunge()
		{
			StartWorld(wait: 3);
			GameObject boil = Enemy("Enemy_Fast_FlashBoil", 3);
			// Two lunges check that the steam burns at every lunge and not only the first.
			for (int lunge = 0; lunge < 2; lunge++)
			{
				Do($"hit {boil.name} Form_Normal(Clone)");
				Assert.True(boil.GetComponent<Rigidbody>().velocity.x < 0);
				Assert.True(boil.transform.Find("Particle_System_FlashBoil_Steam").GetComponent<ParticleSystem>().isPlaying);
				int health = Stats.health_Current;
				Do("hit Collider_Steam_Attack Form_Normal(Clone)");
				// Each steam hit costs the player 4.
				Assert.Equal(health - 4, Stats.health_Current);
				// Its contact attack ends with the steam zone off.
				boil.GetComponent<Rigidbody>().velocity = Vector3.zero;
				// The FlashBoil is put back 3 to the right, and the 2.1 s wait lets the next lunge
				// start.
				boil.transform.position = Player.transform.position + new Vector3(3, 0, 0);
				Do("wait 2.1");
			}
			// FlashBoil takes Fire halved, 10 to 5, so its 50 health drops to 45.
			Do($"ui {boil.name} HazardDamage Fire Normal|10");
			Assert.Equal(50 - 5, boil.GetComponent<Enemy_Fast_FlashBoil>().health);
		}

		[Fact]
		public void EnemiesWakeNearThePlayerLookAtItAndShowTheirInfo()
		{
			StartWorld(wait: 3);
			GameObject spitfire = Enemy("Enemy_Ranged_Spitfire", 6);
			Transform head = spitfire.transform.Find("Enemy_Ranged_Spitfire_Head");
			// The head faces the player on the negative x side, its forward x below -0.9.
			Assert.True(head.forward.x < -0.9f);

			Text mouseOver = Find("UI_Canvas_Player").transform.Find("Panel_Mouse_Over_Info/Text_Mouse_Over_Info").GetComponent<Text>();
			// Touching the enemy writes its name, element and damage to the player HUD. After the
			// text is cleared, ShowInfo writes the same text again.
			Do("touch " + spitfire.name);
			Assert.Equal("Spitfire (Plant)\nDamage: 4", mouseOver.text);
			mouseOver.text = "";
			Do("ui Panel_Mouse_Over ShowInfo");
			Assert.Equal("Spitfire (Plant)\nDamage: 4", mouseOver.text);

			// 20 units away the enemy is culled within 0.6 s, and coming back wakes it.
			Player.transform.position += new Vector3(-20, 0, 0);
			Do("wait 0.6");
			Assert.False(spitfire.activeSelf);
			Player.transform.position += new Vector3(20, 0, 0);
			Do("wait 0.6");
			Assert.True(spitfire.activeSelf);
		}

		[Fact]
		public void TheBossIntroducesItselfFightsAndFalls()
		{
			StartWorld(wait: 3);
			Transform chunk = Find("World_Fire_Chunk_Boss_Tiki(Clone)").transform;
			// Standing 2 above the boss chunk and touching it starts the intro: boss music plays,
			// the player is hidden and the cinematic camera's Start trigger is set.
			Player.transform.position = chunk.position + new Vector3(0, 2, 0);
			Do("hit World_Fire_Chunk_Boss_Tiki(Clone) Form_Normal(Clone)");
			Assert.StartsWith("Music_World_Fire_BossTheme", Get<AudioSource>("Music").clip.name);
			Assert.False(Player.activeSelf);
			GameObject boss = Find("Enemy_Boss_Tiki");
			Assert.True(Find("Camera_Cinematic_Boss").GetComponent<Animator>().triggers.Contains("Start"));
			GameObject bossName = boss.transform.Find("UI_Canvas_Boss_Name").gameObject;
			Assert.False(bossName.activeSelf);
			// The boss name shows after 3.1 s. Four seconds later it is hidden, the player is back
			// and the cinematic camera is destroyed.
			Do("wait 3.1");
			Assert.True(bossName.activeSelf);
			Do("wait 4");
			Assert.False(bossName.activeSelf);
			Assert.True(Player.activeSelf);
			Assert.Null(GameObject.Find("Camera_Cinematic_Boss"));
			// Beside the boss there is room to take a form.
			Player.transform.position = boss.transform.position + new Vector3(-3, 0, 0);
			// Fire in slot 1 plus Action turns the player into Engulf beside the boss with no
			// spawn-fail text.
			Combos.element_1 = "Element_Fire";
			Combos.CheckCombo(Combos.element_1, Combos.element_2);
			Do("press Action", "wait 0.2");
			Assert.Equal("Form_Fire_Engulf(Clone)", Player.name);
			Assert.Null(GameObject.Find("Text_Spawn_Fail(Clone)"));

			Enemy_Boss_Tiki tiki = boss.GetComponent<Enemy_Boss_Tiki>();
			Assert.Equal(2000, tiki.health);
			// With the player 4 to the boss's right, contact sends the boss moving toward positive
			// x.
			Player.transform.position = boss.transform.position + new Vector3(4, 0, 0);
			Do("hit Enemy_Boss_Tiki " + Player.name);
			Assert.True(boss.GetComponent<Rigidbody>().velocity.x > 0);
			// The player's projectile does not stop it as the ground does.
			Place("Prefabs/Forms/Normal/Form_Normal_Projectile", boss.transform.position, "Shot");
			Do("hit Enemy_Boss_Tiki Shot");
			Assert.True(boss.GetComponent<Rigidbody>().velocity.x > 0);
			// The boss's fire hitbox damages the player.
			Do("hit Enemy_Boss_Tiki_Fire " + Player.name);
			Assert.True(Stats.health_Current < 100);

			// A Fire hit and a burn both lower the boss from 2000. Setting its health to 0 makes
			// it die within 0.1 s, giving +1000 EXP, the defeat sound and an exit portal.
			Do("ui Enemy_Boss_Tiki HazardDamage Fire Normal|30", "ui Enemy_Boss_Tiki HazardDamage Status|Fire|3|3");
			Assert.True(tiki.health < 2000);
			tiki.health = 0;
			Do("wait 0.1");
			Assert.Equal("+1000 EXP", Find("Text_Exp_Lvl(Clone)").GetComponent<Text>().text);
			Assert.Equal("Boss_Defeated_1", Find("Effect_Boss_Destroyed(Clone)").GetComponent<AudioSource>().clip.name);
			Assert.NotNull(GameObject.Find("Portal_World_Exit(Clone)"));
			NoErrors();
		}
	}
}
