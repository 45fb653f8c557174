// The start's assets: the prefabs and sounds that Unity's Resources folders would hold (see ../shared/SCENES.md).
// No art: a texture, clip or material is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Game.Scenes;

namespace Game
{
	public static partial class Prefabs
	{
		/// <summary>
		/// Add registers a builder function under a path and does not build anything itself; the
		/// object is made only when that function is called.
		/// </summary>
		static void Add(string path, Func<GameObject> build) => Resources.Register(path, build);

		/// <summary>
		/// The explicit cast throws if the asset at the path is not a GameObject, such as the
		/// registered AudioMixer.
		/// </summary>
		static GameObject Load(string path) => (GameObject)Resources.Load(path);

		/// <summary>
		/// Register sets up the mixer, then the sound fallback, then the world prefabs, then the
		/// form prefabs.
		/// </summary>
		public static void Register()
		{
			Resources.Register("Audio/Sound_Mixer", () => new AudioMixer());
			// Every sound a script loads is a blank clip of its name.
			Resources.Fallback = path => path.StartsWith("Sounds/") ? new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) } : null;
			// Under the fallback above, a path such as Sounds/Fire/Hit yields a blank clip named
			// Hit. Paths outside Sounds/ get null.
			World();
			Forms();
		}

		// A particle system that plays when a script asks.
		static ParticleSystem Particles(GameObject parent, string name, bool sound = false)
		{
			// The returned ParticleSystem does not play on awake, so a script must start it. When
			// sound is true, the AudioSource goes on the particle child, not on the parent.
			GameObject go = Make(name, parent);
			ParticleSystem ps = go.AddComponent<ParticleSystem>();
			ps.playOnAwake = false;
			if (sound) go.AddComponent<AudioSource>();
			return ps;
		}

		static Collider Collider(GameObject go, float radius, bool trigger = false)
		{
			// Each call adds another Collider, so repeated calls stack up. For example,
			// TouchFireball ends up with a solid 0.5 collider from EnemyBody and a trigger of
			// radius 3 on the same object.
			Collider c = go.AddComponent<Collider>();
			c.radius = radius;
			c.isTrigger = trigger;
			return c;
		}

		static void World()
		{
			// Chunks, named so that LoadAll's order puts the flat one at index 1.
			Add("Prefabs/Worlds/World_Fire/Chunks/World_Fire_Chunk_Down_1", () => Chunk("World_Fire_Chunk_Down_1", typeof(World_Gen_Fire_Down_1_Deco)));
			Add("Prefabs/Worlds/World_Fire/Chunks/World_Fire_Chunk_Flat_1", () => Chunk("World_Fire_Chunk_Flat_1", typeof(World_Gen_Fire_Flat_1_Deco), typeof(World_Gen_Fire_Flat_Enemies), typeof(World_Gen_Fire_Flat_Elements)));
			Add("Prefabs/Worlds/World_Fire/Chunks/World_Fire_Chunk_Up_1", () => Chunk("World_Fire_Chunk_Up_1", typeof(World_Gen_Fire_Up_1_Deco)));
			Add("Prefabs/Worlds/World_Fire/Chunks_Bosses/World_Fire_Chunk_Boss_Tiki", () =>
			{
				// The boss chunk carries the boss spawn script and the flat decoration script,
				// plus a trigger of radius 10 on the chunk itself.
				GameObject chunk = Chunk("World_Fire_Chunk_Boss_Tiki", typeof(World_Gen_Fire_Boss_Spawn), typeof(World_Gen_Fire_Flat_1_Deco));
				Collider(chunk, 10, true);
				return chunk;
			});

			// The same five decoration builders are registered under each of the three chunk
			// folders, Flat_1, Up_1 and Down_1. That makes fifteen paths.
			foreach (string folder in new[] { "Flat_1", "Up_1", "Down_1" })
			{
				string deco = "Prefabs/Worlds/World_Fire/Deco/" + folder + "/";
				Add(deco + "Achievement_Playground", AchievementPlayground);
				Add(deco + "Deco_Status_Effects", DecoStatusEffects);
				Add(deco + "Hazard_Fireball_Storm", FireballStorm);
				// The landslide has its script and a trigger of radius 5, with no rigidbody.
				Add(deco + "Hazard_Landslide", () => { GameObject go = Make("Hazard_Landslide"); go.AddComponent<Hazard_Landslide>(); Collider(go, 5, true); return go; });
				Add(deco + "Hazard_Steam_Jet", SteamJet);
			}

			Add("Prefabs/Elements/Element_Spawners/Element_Spawner_Arcane", () => Spawner("Element_Spawner_Arcane", typeof(Element_Spawner_Arcane)));
			Add("Prefabs/Elements/Element_Spawners/Element_Spawner_Fire", () => Spawner("Element_Spawner_Fire", typeof(Element_Spawner_Fire)));
			Add("Prefabs/Elements/Element_Spawners/Element_Spawner_Plant", () => Spawner("Element_Spawner_Plant", typeof(Element_Spawner_Plant)));
			Add("Prefabs/Elements/Element_Spawners/Element_Spawner_Water", () => Spawner("Element_Spawner_Water", typeof(Element_Spawner_Water)));
			foreach (string element in new[] { "Fire", "Water", "Plant", "Arcane" })
			{
				// Each lambda captures its own name, so the Fire builder makes Element_Fire and
				// never the name from a later pass.
				string name = element;
				Add("Prefabs/Elements/Element_" + name, () => Element(name));
				// The element UI prefab is a bare object with no components added here.
				Add("Prefabs/UI/Element_" + name + "_UI", () => Make("Element_" + name + "_UI"));
			}

			// Each enemy builder returns a body, and Enemy moves that body under a new holder,
			// which is what gets registered.
			Add("Prefabs/Worlds/World_Fire/Enemies/Enemy_Explosive_Firecracker", () => Enemy(Firecracker()));
			Add("Prefabs/Worlds/World_Fire/Enemies/Enemy_Fast_FlashBoil", () => Enemy(FlashBoil()));
			Add("Prefabs/Worlds/World_Fire/Enemies/Enemy_Ranged_Spitfire", () => Enemy(Spitfire()));
			Add("Prefabs/Worlds/World_Fire/Enemies/Enemy_Touch_Fireball", () => Enemy(TouchFireball()));
			// The boss builds its own holder and skips the Enemy wrapper.
			Add("Prefabs/Worlds/World_Fire/Enemies_Bosses/Enemy_Boss_Tiki", BossTiki);
			Add("Prefabs/Worlds/World_Fire/Enemy_Projectiles/Enemy_Ranged_Spitfire_Projectile", SpitfireProjectile);
			Add("Prefabs/Worlds/World_Fire/Hazards/Hazard_Falling_Fireball", FallingFireball);

			Add("Prefabs/Hazards/Hazard_Fire", () =>
			{
				GameObject go = Make("Hazard_Fire");
				go.AddComponent<AudioSource>();
				go.AddComponent<Hazard_Fire>();
				Collider(go, 1, true);
				Particles(go, "Particle_System_Hazard_Fire");
				return go;
			});
			Add("Prefabs/Hazards/Hazard_Explosion_Small", () => { GameObject go = Make("Hazard_Explosion_Small"); go.AddComponent<Hazard_Explosion_Small>(); return go; });
			Add("Prefabs/Hazards/Hazard_Rock", () =>
			{
				GameObject go = Make("Hazard_Rock");
				go.AddComponent<Rigidbody>();
				go.AddComponent<AudioSource>();
				Collider(go, 0.5f);
				go.AddComponent<Hazard_Rock>();
				Particles(go, "Particle_System_Ground_Hit");
				// The break particles get an AudioSource through the true argument, and it is then
				// disabled right away.
				Particles(go, "Particle_System_Break", true).GetComponent<AudioSource>().enabled = false;
				return go;
			});

			Add("Prefabs/Effects/Particle_System_Enemy_Destroyed", () =>
			{
				GameObject go = Make("Particle_System_Enemy_Destroyed");
				go.AddComponent<ParticleSystem>().playOnAwake = false;
				go.AddComponent<Effect_Enemy_Destroyed>();
				return go;
			});
			Add("Prefabs/Effects/Effect_Sound_Spawner", () =>
			{
				GameObject go = Make("Effect_Sound_Spawner");
				go.AddComponent<AudioSource>();
				// The spawner's sound is a blank clip assigned directly rather than loaded from
				// the Sounds/ path.
				go.AddComponent<Effect_Sound_Spawner>().sound_ElementSpawner = new AudioClip { name = "Effect_Element_Spawner" };
				return go;
			});
			Add("Prefabs/Effects/Effect_Boss_Destroyed", () =>
			{
				GameObject go = Make("Effect_Boss_Destroyed");
				go.AddComponent<AudioSource>();
				go.AddComponent<Effect_Boss_Destroyed>();
				return go;
			});
			Add("Prefabs/Effects/Effect_Plant_Hit", () =>
			{
				GameObject go = Make("Effect_Plant_Hit");
				go.AddComponent<ParticleSystem>();
				go.AddComponent<AudioSource>();
				go.AddComponent<Utility_Sound_RandomPitch>();
				return go;
			});

			Add("Prefabs/Worlds/Portal_World_Entrance", () => Portal("Portal_World_Entrance", typeof(World_Portal_Entrance)));
			Add("Prefabs/Worlds/Portal_World_Exit", () =>
			{
				GameObject go = Portal("Portal_World_Exit", typeof(World_Portal_Exit));
				// The exit portal has an extra trigger of radius 2 that the entrance lacks.
				Collider(go, 2, true);
				return go;
			});
			Add("Prefabs/Worlds/Guide_Arrow", () => { GameObject go = Make("Guide_Arrow"); go.AddComponent<Guide_Arrow>(); return go; });

			Add("Prefabs/UI/Text_Damage_Number", () => FloatingText("Text_Damage_Number", typeof(UI_Damage_Number)));
			Add("Prefabs/UI/Text_Damage_Status", () => FloatingText("Text_Damage_Status", typeof(UI_Damage_Status)));
			// A null script makes FloatingText add only the Text and the Rigidbody.
			Add("Prefabs/UI/Text_Exp_Lvl", () => FloatingText("Text_Exp_Lvl", null));
			Add("Prefabs/UI/Text_Spawn_Fail", () => { GameObject go = Make("Text_Spawn_Fail"); go.AddComponent<Text>().text = "Not enough room to change form!"; return go; });
		}

		/// <summary>
		/// The scripts are added in the order given. The Flat_1 chunk gets its decoration, enemies
		/// and elements scripts in that order.
		/// </summary>
		static GameObject Chunk(string name, params Type[] scripts)
		{
			GameObject chunk = Make(name);
			foreach (Type script in scripts) chunk.AddComponent(script);
			return chunk;
		}

		static GameObject Portal(string name, Type script)
		{
			GameObject go = Make(name);
			go.AddComponent<AudioSource>();
			go.AddComponent(script);
			// The rotating effect child takes the portal's name plus _Effect, for example
			// Portal_World_Exit_Effect.
			Make(name + "_Effect", go).AddComponent<Effect_Portal_Rotate>();
			return go;
		}

		static GameObject FloatingText(string name, Type script)
		{
			GameObject go = Make(name);
			go.AddComponent<Text>();
			go.AddComponent<Rigidbody>();
			if (script != null) go.AddComponent(script);
			return go;
		}

		static GameObject Spawner(string name, Type script)
		{
			// A spawner is tagged Element_Spawner and has a kinematic rigidbody and a solid
			// collider of radius 1.
			GameObject go = Make(name, tag: "Element_Spawner");
			go.AddComponent<Renderer>();
			go.AddComponent<Rigidbody>().isKinematic = true;
			Collider(go, 1);
			go.AddComponent(script);
			return go;
		}

		static GameObject Element(string element)
		{
			GameObject go = Make("Element_" + element, tag: "Pickup_Element");
			// The component type is looked up by its assembly-qualified name. For Fire that is
			// "Element_Fire, Assembly-CSharp". Type.GetType returns null when no such type exists.
			go.AddComponent(Type.GetType("Element_" + element + ", Assembly-CSharp"));
			Collider(go, 1);
			GameObject canvas = Make("UI_Canvas", go);
			GameObject panel = Make("Panel_Mouse_Over", canvas);
			panel.AddComponent<RectTransform>();
			// NAME, STAT and AMT stay in the label text exactly as written.
			Label(panel, "Text_Element_Info", "NAME\nSTAT AMT");
			panel.AddComponent<UI_Element_Mouse_Over>();
			Make("Sprite_Rarity", go).AddComponent<Renderer>();
			return go;
		}

		// An enemy holder: child 0 is the body (asleep until the player comes near), a sibling culls it.
		static GameObject Enemy(GameObject body)
		{
			// The body is parented before the culling child is made, which puts the body at child
			// index 0. It is deactivated only after it has moved under the holder.
			GameObject holder = Make(body.name + "_Holder");
			body.transform.SetParent(holder.transform);
			Make("Enemy_Culling", holder).AddComponent<Enemy_Activity_Culling>();
			body.SetActive(false);
			return holder;
		}

		static GameObject EnemyBody(string name, Type script, string info)
		{
			// The body is tagged Enemy and gets a solid collider of radius 0.5. Callers may add a
			// larger trigger on top of it.
			GameObject body = Make(name, tag: "Enemy");
			body.AddComponent<Rigidbody>();
			Collider(body, 0.5f);
			body.AddComponent<AudioSource>();
			GameObject canvas = Make("UI_Canvas", body);
			// The health bar and the 2 by 1 info panel share one world-space canvas.
			canvas.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Make("Slider_Health_Bar", canvas).AddComponent<Slider>();
			GameObject panel = Make("Panel_Mouse_Over", canvas);
			panel.AddComponent<RectTransform>().sizeDelta = new Vector2(2, 1);
			Label(panel, "Text_Enemy_Info", info + "\nDamage: DMG");
			panel.AddComponent<Enemy_Info_Send>();
			panel.AddComponent<UI_Enemy_Mouse_Over>();
			Make("Effect_Ice_Block", body, active: false);
			foreach (string status in new[] { "Fire", "Poison", "Sticky", "Ice", "Electricity" })
				Particles(body, "Particle_System_Enemy_Status_" + status);
			// The enemy script is added after the whole hierarchy is built, the same way Form adds
			// its script last.
			body.AddComponent(script);
			return body;
		}

		static GameObject TouchFireball()
		{
			GameObject body = EnemyBody("Enemy_Touch_Fireball", typeof(Enemy_Touch_Fireball), "Fireball (Fire)");
			Collider(body, 3, true);
			Make("Enemy_Touch_Fireball_Body", body).AddComponent<Animator>();
			return body;
		}

		static GameObject Spitfire()
		{
			GameObject body = EnemyBody("Enemy_Ranged_Spitfire", typeof(Enemy_Ranged_Spitfire), "Spitfire (Plant)");
			Collider(body, 10, true);
			GameObject head = Make("Enemy_Ranged_Spitfire_Head", body);
			head.AddComponent<Enemy_Head_Look_At>();
			// The projectile launcher is a 0.2 trigger on the head, not on the body.
			Collider(Make("Projectile_Launcher", head), 0.2f, true);
			return body;
		}

		static GameObject Firecracker()
		{
			GameObject body = EnemyBody("Enemy_Explosive_Firecracker", typeof(Enemy_Explosive_Firecracker), "Firecracker (Fire)");
			Collider(body, 8, true);
			Make("Enemy_Explosive_Firecracker_Body", body).AddComponent<Animator>();
			Particles(body, "Particle_System_Firecracker_Core", true);
			Particles(body, "Particle_System_Firecracker_Explosion", true);
			return body;
		}

		static GameObject FlashBoil()
		{
			GameObject body = EnemyBody("Enemy_Fast_FlashBoil", typeof(Enemy_Fast_FlashBoil), "Flash Boil (Water)");
			Collider(body, 8, true);
			GameObject steam = Make("Collider_Steam_Attack", body);
			Collider(steam, 2, true);
			steam.AddComponent<AudioSource>();
			steam.AddComponent<Enemy_Fast_FlashBoil_Attack_Steam>();
			Particles(body, "Particle_System_FlashBoil_Steam");
			return body;
		}

		static GameObject BossTiki()
		{
			GameObject holder = Make("Enemy_Boss_Tiki_Holder");
			// The third argument is the tag, so the boss is tagged Enemy and is made directly
			// under its holder.
			GameObject boss = Make("Enemy_Boss_Tiki", holder, "Enemy");
			boss.AddComponent<Rigidbody>();
			Collider(boss, 3);
			boss.AddComponent<AudioSource>();
			// Unlike EnemyBody, the health bar's canvas gets no Canvas component here. The info
			// panel is 4 by 2 on its own world-space canvas.
			GameObject canvas = Make("UI_Canvas", boss);
			Make("Slider_Health_Bar", canvas).AddComponent<Slider>();
			GameObject bossInfo = Make("UI_Canvas_BossInfo", boss);
			bossInfo.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			GameObject info = Make("Panel_Mouse_Over", bossInfo);
			info.AddComponent<RectTransform>().sizeDelta = new Vector2(4, 2);
			Label(info, "Text_Enemy_Info", "Tiki, the Fire Guardian\nDamage: DMG");
			info.AddComponent<Enemy_Info_Send>();
			// The boss name canvas and the cinematic camera both start inactive.
			GameObject name = Make("UI_Canvas_Boss_Name", boss, active: false);
			name.AddComponent<Canvas>();
			name.AddComponent<Enemy_Boss_UICanvas_Camera>();
			Label(name, "Text_Boss_Name", "Tiki");
			GameObject fire = Make("Enemy_Boss_Tiki_Fire", boss);
			Collider(fire, 0.5f, true);
			fire.AddComponent<Enemy_Boss_Tiki_Attack_Fire>();
			Particles(boss, "Particle_System_Boss_Tiki_Fire", true);
			Particles(boss, "Particle_System_Boss_Tiki_Pound", true);
			Make("enemy_Boss_Tiki_Teeth", Make("enemy_Boss_Tiki_Head", boss)).AddComponent<Animator>();
			GameObject cinematic = Make("Camera_Cinematic_Boss", boss, active: false);
			cinematic.AddComponent<Camera>();
			cinematic.AddComponent<Animator>();
			// The cinematic camera's target is the boss object itself, not the holder.
			cinematic.AddComponent<Camera_Cinematic>().target = boss;
			// This radius 8 trigger is the boss's second collider, after the solid one of radius
			// 3.
			Collider(boss, 8, true);
			// The boss script is added last, with its fire sound on a child of its own. The boss
			// is then deactivated inside its holder.
			boss.AddComponent<Enemy_Boss_Tiki>().sound_Attack_Fire = Make("Sound_Attack_Fire", boss).AddComponent<AudioSource>();
			boss.SetActive(false);
			return holder;
		}

		static GameObject SpitfireProjectile()
		{
			GameObject go = Make("Enemy_Ranged_Spitfire_Projectile");
			go.AddComponent<Rigidbody>();
			Collider(go, 0.3f);
			go.AddComponent<Enemy_Projectile_Spitfire>();
			// The spitfire projectile has no tag and a solid collider of radius 0.3. Its particle
			// child has its own AudioSource.
			Particles(go, "Particle_System_Spitfire_Projectile", true);
			return go;
		}

		static GameObject FallingFireball()
		{
			GameObject go = Make("Hazard_Falling_Fireball");
			go.AddComponent<Rigidbody>();
			Collider(go, 0.5f);
			go.AddComponent<AudioSource>();
			Particles(go, "Particle_System_Hazard_Fireball");
			Particles(go, "Particle_System_Hazard_Explosion", true);
			go.AddComponent<Hazard_Fireball>();
			return go;
		}

		static GameObject AchievementPlayground()
		{
			GameObject go = Make("Achievement_Playground");
			Collider(go, 3, true);
			go.AddComponent<Achievement_Playground>();
			return go;
		}

		static GameObject DecoStatusEffects()
		{
			// The object is named Deco_Tree even though it is registered under the
			// Deco_Status_Effects path.
			GameObject go = Make("Deco_Tree");
			Collider(go, 1);
			go.AddComponent<AudioSource>();
			Particles(go, "Particle_System_Status_Fire");
			go.AddComponent<Deco_Status_Effects>();
			return go;
		}

		static GameObject FireballStorm()
		{
			GameObject go = Make("Hazard_Fireball_Storm");
			go.AddComponent<AudioSource>();
			GameObject volcano = Make("Volcano", go);
			volcano.AddComponent<Animator>();
			Particles(volcano, "Particle_System_Volcano_Idle");
			Particles(volcano, "Particle_System_Volcano_Eruption");
			// The storm script is given the volcano child that holds the Animator and both volcano
			// particle systems.
			go.AddComponent<Hazard_Fireball_Storm>().volcano = volcano;
			return go;
		}

		static GameObject SteamJet()
		{
			GameObject go = Make("Hazard_Steam_Jet");
			go.AddComponent<AudioSource>();
			Collider(go, 1.5f, true);
			// The steam particles here get no AudioSource; the hazard's sound source is on the
			// root.
			Particles(go, "Particle_System_Steam");
			go.AddComponent<Hazard_Steam_Jet>();
			return go;
		}
	}
}
