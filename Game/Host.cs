// The start's side of the engine: builds scenes, runs the loop and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	public static class Host
	{
		// Every line printed since the start (what the scripts print, scene loads, errors).
		public static readonly List<string> Output = new List<string>();
		static Action<string> write;
		static GameObject hovered;
		static int loads;

		public static bool Quit => Engine.QuitRequested;

		public static void Start(string scene, string dataPath, Action<string> writer = null)
		{
			write = writer ?? (_ => { });
			Output.Clear();
			Engine.Reset();
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			Engine.Log = Print;
			Engine.LogError = m => Print("Error: " + m);
			Engine.SceneNames = Scenes.Names;
			Engine.BuildScene = name => { Scenes.Build(name); loads++; Print("Loaded scene " + name); };
			Prefabs.Register();
			hovered = null;
			Engine.LoadScene(scene);
			Engine.RunFrame();
		}

		static void Print(string line)
		{
			Output.Add(line);
			write(line);
		}

		public static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No object " + name);

		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		public static void Execute(string line)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			switch (w[0])
			{
				case "wait": Engine.Run(Number(w[1])); return;
				case "click": Click(Find(w[1])); break;
				case "ui": UI(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
				case "press": Input.PressButton(w[1]); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
				case "axis": Input.SetAxis(w[1], Number(w[2])); break;
				case "touch": Input.TouchDown(Point(w)); Engine.RunFrame(); Input.TouchUp(); break;
				case "hold": Input.TouchDown(Point(w)); break;
				case "release": Input.TouchUp(); break;
				case "hit": Hit(Find(w[1]), Find(w[2])); break;
				case "show": Show(Find(w[1])); return;
				default: throw new ArgumentException("Unknown command " + w[0]);
			}
			int before = loads;
			Engine.RunFrame();
			// A scene loaded at the end of that frame starts before the player can act on it.
			if (loads != before) Engine.RunFrame();
		}

		static Vector2 Point(string[] w)
		{
			if (w.Length > 2) return new Vector2(Number(w[1]), Number(w[2]));
			return Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
		}

		// The mouse goes down on a world object; the object it was over before hears that it left.
		public static void Click(GameObject go)
		{
			if (hovered != go) { Engine.Broadcast(hovered, "OnMouseExit"); Engine.Broadcast(go, "OnMouseEnter"); }
			hovered = go;
			Engine.Broadcast(go, "OnMouseDown");
		}

		// A UI control wired to a handler on go: the handler is called with the control's value.
		public static void UI(GameObject go, string method, string value)
		{
			foreach (MonoBehaviour mb in go.GetComponents(typeof(MonoBehaviour)))
				if (Engine.Message(mb, method, value, value != null)) return;
			throw new ArgumentException($"No handler {method} on {go.name}");
		}

		// other touches go: the trigger messages if either side has a trigger collider, the collision messages if both
		// have solid ones; go's scripts hear those they declare.
		public static void Hit(GameObject go, GameObject other)
		{
			Collider with = other.GetComponent<Collider>() ?? other.GetComponentInChildren<Collider>();
			Collider[] own = go.GetComponents(typeof(Collider)).Cast<Collider>().ToArray();
			bool otherTrigger = with != null && with.isTrigger;
			var collision = new Collision { collider = with, contacts = new[] { new ContactPoint { point = other.transform.position } } };
			if (otherTrigger || own.Any(c => c.isTrigger))
				foreach (string n in new[] { "OnTriggerEnter", "OnTriggerStay" }) Engine.Broadcast(go, n, with, true);
			if (!otherTrigger && own.Any(c => !c.isTrigger))
				foreach (string n in new[] { "OnCollisionEnter", "OnCollisionStay" }) Engine.Broadcast(go, n, collision, true);
		}

		// What the screen would show of an object: its state and the texts and sliders in it.
		public static void Show(GameObject go)
		{
			Print($"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")} at {go.transform.position}");
			Show(go.transform, "");
		}

		static void Show(Transform t, string path)
		{
			foreach (Component c in t.gameObject.GetComponents(typeof(Component)))
			{
				string where = path.Length == 0 ? t.name : path;
				if (c is Text text && text.enabled) Print($"  {where}: \"{text.text}\"");
				if (c is Slider slider) Print($"  {where}: {slider.value}/{slider.maxValue}");
			}
			foreach (Transform child in t.Cast<Transform>().Where(c => c.gameObject.activeSelf))
				Show(child, (path.Length == 0 ? "" : path + "/") + child.name);
		}
	}
}
