// The start's form prefabs: the player's forms and what they launch (see ../shared/SCENES.md).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Game.Scenes;

namespace Game
{
	public static partial class Prefabs
	{
		static void Forms()
		{
			Add("Prefabs/Forms/Normal/Form_Normal", () => Form("Form_Normal", typeof(Form_Normal), "Normal Form", "Form_Normal_Body"));
			Add("Prefabs/Forms/Normal/Form_Normal_Projectile", () =>
			{
				GameObject go = Make("Form_Normal_Projectile");
				go.AddComponent<Rigidbody>();
				Collider(go, 0.25f, true);
				go.AddComponent<AudioSource>();
				GameObject particles = Particles(go, "particle_System").gameObject;
				go.AddComponent<Form_Normal_Projectile>().particle_System = particles;
				return go;
			});
		}

		// A form: its script, body, collider, sound, info text, ice block and status particles, tag Player.
		static GameObject Form(string name, Type script, string info, string body)
		{
			GameObject go = Make(name, tag: "Player");
			go.AddComponent<Rigidbody>();
			Collider(go, 0.5f);
			go.AddComponent<AudioSource>();
			GameObject canvas = Make("UI_Canvas", go);
			Label(canvas, "Text_Form_Info", info + "\nDamage: DMG\nSpeed: SPD\nStatus: STAT_AMT for STAT_TIME s");
			Make("Effect_Ice_Block", go, active: false);
			foreach (string status in new[] { "Fire", "Poison", "Sticky", "Ice", "Electricity" })
				Particles(go, "Particle_System_Form_Normal_Status_" + status);
			Make(body, go).AddComponent<Animator>();
			go.AddComponent<Form_Element_Pickup>();
			go.AddComponent(script);
			return go;
		}
	}
}
