/*
 * Runs the fire world through the test host and checks its hazards and effects. Each test starts
 * the world from a fixed seed and places prefabs beside the player under its own names. It then
 * advances time with wait commands, stands in for collisions with hit commands, and reads the
 * scene and the shared stats. Player reads the stats holder that the world creates, so every test
 * calls StartWorld before Near.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class HazardTests : GameTest
	{
		/// <summary>
		/// This is looked up anew on each use, so it always gives the player of the current scene.
		/// </summary>
		GameObject Player => Stats.gameObject_Player;

		/// <summary>
		/// The object goes x units to the player's right at the same height and depth. For example,
		/// a player at (10, 0, 0) with x = 20 gives (30, 0, 0).
		/// </summary>
		GameObject Near(string prefab, string name, float x = 2) => Place(prefab, Player.transform.position + new Vector3(x, 0, 0), name);

		[Fact]
		public void FireballStormEruptsAfterItsWaitAndRainsFireballs()
		{
			StartWorld(wait: 3);
			// After the 3-second arrival wait and 55 more seconds, no fireball may exist yet.
			Do("wait 55");
			Assert.Null(GameObject.Find("Hazard_Falling_Fireball(Clone)"));
			// Time advances one second at a time, for at most 70 seconds, and stops at the first
			// fireball, so the exact eruption moment does not matter.
			for (int second = 0; second < 70 && GameObject.Find("Hazard_Falling_Fireball(Clone)") == null; second++) Do("wait 1");
			Assert.NotNull(GameObject.Find("Hazard_Falling_Fireball(Clone)"));
			// The eruption shows as the Erupt trigger on the animator of the object named Volcano.
			Assert.Contains(Engine.SceneObjects(), g => g.name == "Volcano" && g.GetComponent<Animator>().triggers.Contains("Erupt"));
		}

		[Fact]
		public void FallingFireballLeavesAnExplosionAndFire()
		{
			StartWorld(wait: 3);
			// The fireball and the spawner share one point, 20 units to the player's right.
			Near("Prefabs/Worlds/World_Fire/Hazards/Hazard_Falling_Fireball", "Fireball", 20);
			Near("Prefabs/Elements/Element_Spawners/Element_Spawner_Fire", "Ground", 20);
			// This short step runs the fireball's start, which begins its sound.
			Do("wait 0.1");
			Assert.True(Find("Fireball").GetComponent<AudioSource>().isPlaying);
			// After the collision, the fireball is gone, a fire hazard has been spawned and the
			// spawner's health has dropped below 50.
			Do("hit Fireball Ground", "wait 0.1");
			Assert.Null(GameObject.Find("Fireball"));
			Assert.NotNull(GameObject.Find("Hazard_Fire(Clone)"));
			Assert.True(Find("Ground").GetComponent<Element_Spawner_Fire>().health < 50);
		}

		[Fact]
		public void SmallExplosionHurtsAndPushesWhatIsNear()
		{
			StartWorld(wait: 3);
			Vector3 camera = Find("Camera_Main").transform.position;
			Near("Prefabs/Hazards/Hazard_Explosion_Small", "Explosion", 1);
			Do("wait 0.1");
			// A small explosion one unit to the right costs 20 health, from 100 to 80. Because it
			// is on the right, it pushes the player left, which gives a negative x velocity.
			Assert.Equal(80, Stats.health_Current);
			Assert.True(Player.GetComponent<Rigidbody>().velocity.x < 0);
			Assert.NotEqual(camera, Find("Camera_Main").transform.position);
			Assert.Null(GameObject.Find("Explosion"));
		}

		[Fact]
		public void FireBurnsThePlayerThatEntersIt()
		{
			StartWorld(wait: 3);
			Near("Prefabs/Hazards/Hazard_Fire", "Fire");
			// Touching the fire costs 2 health, from 100 to 98. It also shows "Burned" on a damage
			// text under the player's canvas, and the fire object is gone afterwards.
			Do("wait 0.1", "hit Fire Form_Normal(Clone)");
			Assert.Equal("Burned", Player.transform.Find("UI_Canvas/Text_Damage_Status(Clone)").GetComponent<Text>().text);
			Assert.Equal(98, Stats.health_Current);
			Assert.Null(GameObject.Find("Fire"));
		}

		[Fact]
		public void LandslideMayDropRocks()
		{
			StartWorld(wait: 3);
			GameObject slide = Near("Prefabs/Worlds/World_Fire/Deco/Flat_1/Hazard_Landslide", "Slide");
			Do("wait 0.1");
			// A hit only may drop a rock, so up to 40 hits are tried. Random is seeded with 1 in
			// Start, so each run takes the same path.
			for (int tries = 0; tries < 40 && GameObject.Find("Hazard_Rock(Clone)") == null; tries++) Do("hit Slide Form_Normal(Clone)");
			GameObject rock = Find("Hazard_Rock(Clone)");
			Assert.Equal(slide.transform.position + new Vector3(25, 15, 0), rock.transform.position);
		}

		[Fact]
		public void RockHurtsWhatItHitsAndBreaks()
		{
			StartWorld(wait: 3);
			GameObject rock = Near("Prefabs/Hazards/Hazard_Rock", "Rock");
			Do("wait 0.1", "hit Rock Form_Normal(Clone)", "wait 0.1");
			Assert.Equal(80, Stats.health_Current);
			// A destroyed Unity object compares as false, so this checks that the rock is gone.
			Assert.False(rock);
			Assert.True(Find("Particle_System_Break").GetComponent<ParticleSystem>().isPlaying);
			// The player's projectile breaks it too.
			rock = Near("Prefabs/Hazards/Hazard_Rock", "Rock");
			// The shot goes 3 units right, one unit past the rock at 2.
			Near("Prefabs/Forms/Normal/Form_Normal_Projectile", "Shot", 3);
			Do("wait 0.1", "hit Rock Shot", "wait 0.1");
			Assert.False(rock);
			NoErrors();
		}

		[Fact]
		public void SteamJetTurnsOnAndOffAndScaldsInside()
		{
			StartWorld(wait: 3);
			GameObject jet = Near("Prefabs/Worlds/World_Fire/Deco/Flat_1/Hazard_Steam_Jet", "Jet", 1);
			Do("wait 0.1", "hit Jet Form_Normal(Clone)");
			Assert.True(jet.transform.Find("Particle_System_Steam").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(80, Stats.health_Current);
			// A second touch 1.2 seconds later leaves health at 80.
			Do("wait 1.2", "hit Jet Form_Normal(Clone)");
			Assert.Equal(80, Stats.health_Current);
		}

		[Fact]
		public void EffectsColourPlayAndGo()
		{
			StartWorld(wait: 3);
			GameObject effect = Near("Prefabs/Effects/Particle_System_Enemy_Destroyed", "Effect");
			// Loop Water tints the effect pure blue, and the effect destroys itself within 2.1
			// seconds.
			Do("ui Effect ParticleSystemLoop Water");
			Assert.Equal(new Color(0, 0, 1), effect.GetComponent<ParticleSystem>().startColor);
			Do("wait 2.1");
			Assert.False(effect);

			GameObject sound = Near("Prefabs/Effects/Effect_Sound_Spawner", "Sound");
			Do("wait 0.1");
			AudioSource source = sound.GetComponent<AudioSource>();
			// Exactly one one-shot clip plays, and the spawner has removed itself 0.1 seconds
			// later.
			sound.SendMessage("PlaySound", "Element Spawner");
			Assert.Equal("Effect_Element_Spawner", source.oneShots.Single().name);
			Do("wait 0.1");
			Assert.False(sound);

			GameObject prop = Near("Prefabs/Worlds/World_Fire/Deco/Flat_1/Deco_Status_Effects", "Prop", 1);
			Do("wait 0.1");
			// These two fields make the player's touch count as a fire attack on the prop. The
			// fire effect then stops within 5.1 seconds.
			Stats.damage_Type = "Fire Normal";
			Stats.is_Attacking = true;
			Do("hit Prop Form_Normal(Clone)");
			ParticleSystem fire = prop.transform.Find("Particle_System_Status_Fire").GetComponent<ParticleSystem>();
			Assert.True(fire.isPlaying);
			Do("wait 5.1");
			Assert.False(fire.isPlaying);
			// So does the player's projectile.
			Stats.is_Attacking = false;
			Near("Prefabs/Forms/Normal/Form_Normal_Projectile", "Shot", 3);
			Do("hit Prop Shot");
			Assert.True(fire.isPlaying);

			GameObject portal = Near("Prefabs/Worlds/Portal_World_Exit", "Portal_World_Exit(Clone)", 8);
			Transform spin = portal.transform.GetChild(0);
			Do("wait 0.5");
			// Only the y component is compared, which shows that the child turned within half a
			// second.
			Assert.NotEqual(Quaternion.identity.y, spin.rotation.y);
		}
	}
}
