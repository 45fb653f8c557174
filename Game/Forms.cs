// The start's form prefabs: the player's fifteen forms and what they launch (see ../shared/SCENES.md).
using System;
using UnityEngine;
using static Game.Scenes;

namespace Game
{
	public static partial class Prefabs
	{
		static void Forms()
		{
			// The normal form passes spawnCheck: false, so Form adds no Form_SpawnCheck to it.
			// Striker reads that component from the form, so Striker can only be used on forms
			// built with spawnCheck left true.
			Add("Prefabs/Forms/Normal/Form_Normal", () => Form("Form_Normal", typeof(Form_Normal), "Normal Form", "Form_Normal_Body", spawnCheck: false));
			// Projectile tags this object Projectile_Player and gives it a solid 0.25 collider and
			// a particle child. If the script declares a particle_System field, Projectile also
			// fills it.
			Add("Prefabs/Forms/Normal/Form_Normal_Projectile", () => Projectile("Form_Normal_Projectile", typeof(Form_Normal_Projectile)));

			Add("Prefabs/Forms/Fire/Form_Fire_Engulf", () =>
			{
				GameObject form = Form("Form_Fire_Engulf", typeof(Form_Fire_Engulf), "Engulf (Fire)", "Form_Engulf_Body");
				Particles(form, "Particle_System_Form_Fire");
				// Form adds Form_Fire_Engulf as its last step, so GetComponent finds it here. The
				// attack sound plays from a child named Sound_Attack_Fire, not from the
				// AudioSource that Form put on the form itself.
				form.GetComponent<Form_Fire_Engulf>().sound_Attack_Fire = Make("Sound_Attack_Fire", form).AddComponent<AudioSource>();
				return form;
			});
			Add("Prefabs/Forms/Fire/Form_Fire_Nova", () =>
			{
				GameObject form = Form("Form_Fire_Nova", typeof(Form_Fire_Nova), "Nova (Fire Fire)", "Form_Nova_Body");
				// The body child that Find looks up was created by Form from its body argument, so
				// this string must match the fourth argument to Form exactly.
				Particles(Find(form, "Form_Nova_Body"), "Particle_System_Form_Suck_In");
				Particles(Find(form, "Form_Nova_Body"), "Particle_System_Form_Explode");
				form.GetComponent<Form_Fire_Nova>().buffer_Amount = 1;
				return form;
			});
			Add("Prefabs/Forms/Fire/Form_FireWater_SteamJet", () =>
			{
				GameObject form = Form("Form_FireWater_SteamJet", typeof(Form_FireWater_SteamJet), "Steam Jet (Fire Water)", "Form_FireWater_SteamJet_Body");
				// The true argument gives each steam particle child its own AudioSource, beside
				// the form's own source.
				Particles(form, "Particle_System_Steam", true);
				Particles(form, "Particle_System_SteamJet_1", true);
				return form;
			});
			Add("Prefabs/Forms/Fire/Form_FirePlant_BlazeCreeper", () =>
			{
				GameObject form = Form("Form_FirePlant_BlazeCreeper", typeof(Form_FirePlant_BlazeCreeper), "Blaze Creeper (Fire Plant)", "Form_FirePlant_BlazeCreeper_Body");
				// The attack child starts inactive under the body. Its trigger collider and its
				// particle system, which does not play on awake, are in place before its script is
				// added.
				GameObject attack = Make("Form_FirePlant_BlazeCreeper_Attack", Find(form, "Form_FirePlant_BlazeCreeper_Body"), active: false);
				Collider(attack, 1, true);
				attack.AddComponent<ParticleSystem>().playOnAwake = false;
				attack.AddComponent<Form_FirePlant_BlazeCreeper_Attack>();
				return form;
			});

			Add("Prefabs/Forms/Water/Form_Water_WaterBurst", () => Form("Form_Water_WaterBurst", typeof(Form_Water_WaterBurst), "Water Burst (Water)", "Form_Water_WaterBurst_Body"));
			Add("Prefabs/Forms/Water/Form_Water_WaterBurst_Projectile", () => Projectile("Form_Water_WaterBurst_Projectile", typeof(Form_Water_WaterBurst_Projectile)));
			Add("Prefabs/Forms/Water/Form_Water_TidalWave", () => Form("Form_Water_TidalWave", typeof(Form_Water_TidalWave), "Tidal Wave (Water Water)", "Form_Water_TidalWave_Body"));
			Add("Prefabs/Forms/Water/Form_Water_TidalWave_Projectile", () =>
			{
				// The wave is built by hand rather than with Projectile. It has no
				// Projectile_Player tag and no particle child, and its collider is a 1.5 trigger
				// instead of a solid 0.25 sphere.
				GameObject wave = Make("Form_Water_TidalWave_Projectile");
				wave.AddComponent<Rigidbody>();
				Collider(wave, 1.5f, true);
				wave.AddComponent<AudioSource>();
				wave.AddComponent<Form_Water_TidalWave_Wave_Movement>();
				wave.AddComponent<Form_Water_TidalWave_Wave_Damage_Effects>();
				return wave;
			});
			// This hit effect keeps its default playOnAwake, unlike the Particles helper, which
			// turns playOnAwake off.
			Add("Prefabs/Forms/Water/ParticleSystem_TidalWave_Hit", () => { GameObject go = Make("ParticleSystem_TidalWave_Hit"); go.AddComponent<ParticleSystem>(); return go; });
			Add("Prefabs/Forms/Water/Form_WaterPlant_Growth", () =>
			{
				GameObject form = Form("Form_WaterPlant_Growth", typeof(Form_WaterPlant_Growth), "Growth (Water Plant)", "Form_WaterPlant_Growth_Body");
				form.GetComponent<Form_WaterPlant_Growth>().sound_Source_Grow = Make("Sound_Grow", form).AddComponent<AudioSource>();
				return form;
			});

			Add("Prefabs/Forms/Plant/Form_Plant_VineWhip", () =>
			{
				GameObject form = Form("Form_Plant_VineWhip", typeof(Form_Plant_VineWhip), "Vine Whip (Plant)", "Form_Plant_VineWhip_Body");
				// AttackSound looks up the component by its type with GetComponent, so it must run
				// after Form has added the script.
				AttackSound(form, typeof(Form_Plant_VineWhip));
				// The vine goes under the body and gets a 1.5 trigger collider. Striker hands that
				// collider to the form's spawn check as its second collider to enable.
				Striker(form, "Form_Plant_VineWhip_Body", "Form_Plant_VineWhip_Vine", 1.5f, typeof(Form_Plant_VineWhip_Attack));
				Make("Form_Plant_VineWhip_Idle_Vines", Find(form, "Form_Plant_VineWhip_Body")).AddComponent<Form_Plant_VineWhip_Idle_Vines>();
				return form;
			});
			Add("Prefabs/Forms/Plant/Form_Plant_ThornTrap", () =>
			{
				GameObject form = Form("Form_Plant_ThornTrap", typeof(Form_Plant_ThornTrap), "Thorn Trap (Plant Plant)", "Form_Plant_ThornTrap_Body");
				// Both raycast points are children of the form, not of the body. They sit one unit
				// apart, at x -0.5 and x 0.5 in the form's local space.
				Form_AlignToSurface align = form.AddComponent<Form_AlignToSurface>();
				align.form_Body = Find(form, "Form_Plant_ThornTrap_Body").transform;
				align.raycast_Position_1 = Make("Raycast_Position_1", form).transform;
				align.raycast_Position_2 = Make("Raycast_Position_2", form).transform;
				align.raycast_Position_1.localPosition = new Vector3(-0.5f, 0, 0);
				align.raycast_Position_2.localPosition = new Vector3(0.5f, 0, 0);
				return form;
			});
			Add("Prefabs/Forms/Plant/Form_Plant_ThornTrap_Attack", () =>
			{
				// The trap is a separate object with no Player tag. It has a rigidbody and a
				// trigger of radius 1.
				GameObject trap = Make("Form_Plant_ThornTrap_Attack");
				trap.AddComponent<Rigidbody>();
				Collider(trap, 1, true);
				trap.AddComponent<AudioSource>();
				trap.AddComponent<Form_Plant_ThornTrap_Attack>();
				return trap;
			});

			Add("Prefabs/Forms/Arcane/Form_Arcane_ArcaneElemental", () =>
			{
				GameObject form = Form("Form_Arcane_ArcaneElemental", typeof(Form_Arcane_ArcaneElemental), "Arcane Elemental (Arcane)", "Form_Arcane_ArcaneElemental_Body");
				Particles(Find(form, "Form_Arcane_ArcaneElemental_Body"), "ParticleSystem_Form_Arcane_ArcaneElemental_Moving");
				AttackSound(form, typeof(Form_Arcane_ArcaneElemental));
				// Hover adds the hover component with height 2 and power 20, the same for both
				// arcane elementals.
				Hover(form);
				return form;
			});
			Add("Prefabs/Forms/Arcane/Form_Arcane_ArcaneElemental_Attack_Pulse", () =>
			{
				GameObject pulse = Make("Form_Arcane_ArcaneElemental_Attack_Pulse");
				pulse.AddComponent<ParticleSystem>();
				return pulse;
			});
			Add("Prefabs/Forms/Arcane/Form_Arcane_PureArcaneElemental", () =>
			{
				GameObject form = Form("Form_Arcane_PureArcaneElemental", typeof(Form_Arcane_PureArcaneElemental), "Pure Arcane Elemental (Arcane Arcane)", "Form_ArcaneArcane_PureArcaneElemental_Body");
				// The inner child has the same name as the outer body. Find runs before the inner
				// child exists, so it returns the outer body. The pivot ends up at
				// form/body/body/head/pivot.
				GameObject inner = Make("Form_ArcaneArcane_PureArcaneElemental_Body", Find(form, "Form_ArcaneArcane_PureArcaneElemental_Body"));
				Make("Form_Arcane_PureArcaneElemental_Attack_Pivot", Make("Form_ArcaneArcane_PureArcaneElemental_Head", inner));
				// The beam's LineRenderer hangs off the form itself, not off the pivot or the
				// head.
				Make("Attack_Beam", form).AddComponent<LineRenderer>();
				AttackSound(form, typeof(Form_Arcane_PureArcaneElemental));
				Hover(form);
				return form;
			});
			Add("Prefabs/Forms/Arcane/Form_FireArcane_PhoenixElemental", () =>
			{
				GameObject form = Form("Form_FireArcane_PhoenixElemental", typeof(Form_FireArcane_PhoenixElemental), "Phoenix Elemental (Fire Arcane)", "Form_FireArcane_PhoenixElemental_Body");
				// The phoenix gets an Animator on the form as well as the one Form puts on its
				// body.
				form.AddComponent<Animator>();
				GameObject pivot = Make("Form_FireArcane_PhoenixElemental_Attack_Pivot", form);
				// The launch point sits one unit ahead of the pivot along the pivot's local z
				// axis.
				Make("Attack_LaunchPoint", pivot).transform.localPosition = new Vector3(0, 0, 1);
				AttackSound(form, typeof(Form_FireArcane_PhoenixElemental));
				return form;
			});
			Add("Prefabs/Forms/Arcane/Form_FireArcane_PhoenixElemental_Attack_FireArrow", () =>
			{
				// The fire arrow is built with the shared Projectile helper, so it gets the player
				// projectile tag and its particle_System field is filled when the script has one.
				GameObject arrow = Projectile("Form_FireArcane_PhoenixElemental_Attack_FireArrow", typeof(Form_FireArcane_PhoenixElemental_FireArrow));
				return arrow;
			});
			Add("Prefabs/Forms/Arcane/Form_PlantArcane_ForestElemental", () =>
			{
				GameObject form = Form("Form_PlantArcane_ForestElemental", typeof(Form_PlantArcane_ForestElemental), "Forest Elemental (Plant Arcane)", "Form_PlantArcane_ForestElemental_Body");
				AttackSound(form, typeof(Form_PlantArcane_ForestElemental));
				// The forest and sea elementals use a striker of radius 2, larger than the vine
				// whip's 1.5.
				Striker(form, "Form_PlantArcane_ForestElemental_Body", "Form_PlantArcane_ForestElemental_Attack", 2, typeof(Form_PlantArcane_ForestElemental_Attack));
				return form;
			});
			Add("Prefabs/Forms/Arcane/Form_WaterArcane_SeaElemental", () =>
			{
				GameObject form = Form("Form_WaterArcane_SeaElemental", typeof(Form_WaterArcane_SeaElemental), "Sea Elemental (Water Arcane)", "Form_WaterArcane_SeaElemental_Body");
				AttackSound(form, typeof(Form_WaterArcane_SeaElemental));
				Striker(form, "Form_WaterArcane_SeaElemental_Body", "Form_WaterArcane_SeaElemental_Attack", 2, typeof(Form_WaterArcane_SeaElemental_Attack));
				return form;
			});
		}

		/// <summary>
		/// The path is relative to the form's transform and may contain slashes. The call expects
		/// the child to exist, because it goes straight on to .gameObject.
		/// </summary>
		static GameObject Find(GameObject form, string path) => form.transform.Find(path).gameObject;

		// The part of a form that its animation swings into what it strikes: a kinematic trigger with its script, which
		// the spawn check enables once the form has room.
		static void Striker(GameObject form, string body, string name, float radius, Type script)
		{
			// The striker's collider starts disabled. In the code shown, only the form's
			// Form_SpawnCheck gets a reference to it, through collider_To_Enable_2. That component
			// exists only when Form ran with spawnCheck true.
			GameObject striker = Make(name, Find(form, body));
			striker.AddComponent<Rigidbody>().isKinematic = true;
			Collider collider = Collider(striker, radius, true);
			collider.enabled = false;
			form.GetComponent<Form_SpawnCheck>().collider_To_Enable_2 = collider;
			striker.AddComponent(script);
		}

		// The inspector field sound_Source_Attack: an audio source on a child.
		static void AttackSound(GameObject form, Type script) =>
			script.GetField("sound_Source_Attack").SetValue(form.GetComponent(script), Make("Sound_Attack", form).AddComponent<AudioSource>());

		/// <summary>
		/// Hover settings are fixed here at height 2 and power 20 for every form that calls this.
		/// </summary>
		static void Hover(GameObject form)
		{
			Form_Movement_Hover hover = form.AddComponent<Form_Movement_Hover>();
			hover.hover_Height = 2;
			hover.hover_Power = 20;
		}

		static GameObject Projectile(string name, Type script)
		{
			// The rigidbody and the solid collider of radius 0.25 belong to the projectile root.
			// The particle child also gets an AudioSource because of the true argument.
			GameObject go = Make(name, tag: "Projectile_Player");
			go.AddComponent<Rigidbody>();
			Collider(go, 0.25f);
			go.AddComponent<AudioSource>();
			GameObject particles = Particles(go, "Particle_System_Projectile", true).gameObject;
			// The script is added after the particle child exists, so the field can be set right
			// away. The ?. skips any script that has no public particle_System field. The value
			// stored is the particle child's GameObject, not its ParticleSystem, so the field's
			// type must accept a GameObject.
			Component c = go.AddComponent(script);
			script.GetField("particle_System")?.SetValue(c, particles);
			return go;
		}

		// A form: its script, body, collider, sound, info text, ice block and status particles, tag Player;
		// every form but the normal one checks that it has room where it appears.
		static GameObject Form(string name, Type script, string info, string body, bool spawnCheck = true)
		{
			// The collider is created first and kept in a local variable, so the spawn check below
			// can be handed the very collider it must enable.
			GameObject go = Make(name, tag: "Player");
			go.AddComponent<Rigidbody>();
			Collider collider = Collider(go, 0.5f);
			go.AddComponent<AudioSource>();
			GameObject canvas = Make("UI_Canvas", go);
			// The info label keeps the upper-case words DMG, SPD, STAT_AMT and STAT_TIME exactly
			// as written. Nothing in this method fills them in.
			Label(canvas, "Text_Form_Info", info + "\nDamage: DMG\nSpeed: SPD\nStatus: STAT_AMT for STAT_TIME s");
			Make("Effect_Ice_Block", go, active: false);
			// Every form gets five status particle children, named
			// Particle_System_Form_Normal_Status_ followed by Fire, Poison, Sticky, Ice or
			// Electricity. Non-normal forms keep the Normal in the name too.
			foreach (string status in new[] { "Fire", "Poison", "Sticky", "Ice", "Electricity" })
				Particles(go, "Particle_System_Form_Normal_Status_" + status);
			// The body child is named by the caller. Later Find calls look it up by that name, and
			// it carries the form's body Animator.
			Make(body, go).AddComponent<Animator>();
			go.AddComponent<Form_Element_Pickup>();
			if (spawnCheck)
			{
				// The spawn check moves the form itself, with spawn height 0.5 and check distance
				// 1.5. Its check point is a child left at the form's origin, and it gets the
				// form's solid collider to enable.
				Form_SpawnCheck check = go.AddComponent<Form_SpawnCheck>();
				check.gameObject_To_Move = go;
				check.spawn_Height = 0.5f;
				check.spawn_Check_Position = Make("Spawn_Check_Position", go);
				check.check_Distance = 1.5f;
				check.collider_To_Enable = collider;
			}
			// The form script is added last, after every child exists. Callers that fetch it with
			// GetComponent after Form returns therefore always find it.
			go.AddComponent(script);
			return go;
		}
	}
}
