// The start's side of the engine: builds scenes, runs the loop and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	/// <summary>
	/// Drives the engine from typed commands. Every line printed through it is kept in Output and
	/// also handed to the writer given to Start.
	/// </summary>
	public static class Host
	{
		// Every line printed since the start (what the scripts print, scene loads, errors).
		public static readonly List<string> Output = new List<string>();
		/// <summary>
		/// Start replaces this with a do-nothing writer when none is given, so Print never has to
		/// check for null.
		/// </summary>
		static Action<string> write;
		/// <summary>
		/// The object the last click went to. Click compares against it to send the exit and enter
		/// messages, and Start clears it.
		/// </summary>
		static GameObject hovered;
		/// <summary>
		/// Counts scene builds. Execute compares it across a frame to tell whether a scene loaded
		/// during that frame.
		/// </summary>
		static int loads;

		public static bool Quit => Engine.QuitRequested;

		/// <summary>
		/// The hooks are set after Engine.Reset, and Prefabs are registered before the first scene
		/// loads. One frame runs before any command can reach the scene.
		/// </summary>
		public static void Start(string scene, string dataPath, Action<string> writer = null)
		{
			write = writer ?? (_ => { });
			Output.Clear();
			Engine.Reset();
			// Creates the folder if it is missing, and does nothing if it exists. Unity's save
			// path is pointed at it afterwards.
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
			Engine.Log = Print;
			Engine.LogError = m => Print("Error: " + m);
			Engine.SceneNames = Scenes.Names;
			// Each build bumps loads, which is how Execute spots a load that happened inside a
			// frame.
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

		/// <summary>
		/// Throws instead of returning null, so a mistyped name stops the run and names the object.
		/// </summary>
		public static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No object " + name);

		/// <summary>
		/// Invariant culture reads "0.5" the same on any machine. Text that is not a number throws.
		/// </summary>
		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		public static void Execute(string line)
		{
			// Runs of spaces count as one separator. Blank lines and lines starting with # do
			// nothing.
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			// A typed command reaches only started scripts, as input and contacts do in Unity.
			Engine.StartPending();
			switch (w[0])
			{
				// wait and show return at once, so no extra frame runs after them.
				case "wait": Engine.Run(Number(w[1])); return;
				// A false result means the command was refused, and returning here skips the
				// frame.
				case "click": if (!Click(Find(w[1]))) return; break;
				// Every word after the method name is joined with single spaces into the value.
				// With no value, null is passed.
				case "ui": if (!UI(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null)) return; break;
				case "press": Input.PressButton(w[1]); break;
				case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1])); break;
				case "axis": Input.SetAxis(w[1], Number(w[2])); break;
				// A tap goes down, runs one frame, then comes up before the frame below, so it
				// spans two frames.
				case "touch": if (!OnScreen(w, out Vector2 tap)) return; Input.TouchDown(tap); Engine.RunFrame(); Input.TouchUp(); break;
				// The touch stays down until a release command.
				case "hold": if (!OnScreen(w, out Vector2 at)) return; Input.TouchDown(at); break;
				case "release": Input.TouchUp(); break;
				case "hit": if (!Hit(Find(w[1]), Find(w[2]))) return; break;
				case "show": Show(Find(w[1])); return;
				default: throw new ArgumentException("Unknown command " + w[0]);
			}
			int before = loads;
			Engine.RunFrame();
			// A scene loaded at the end of that frame starts before the player can act on it.
			if (loads != before) Engine.RunFrame();
		}

		/// <summary>
		/// Two numbers give screen coordinates, as in "touch 100 200". One word names an object,
		/// which is projected through the main camera.
		/// </summary>
		static Vector2 Point(string[] w)
		{
			if (w.Length > 2) return new Vector2(Number(w[1]), Number(w[2]));
			return Camera.main.WorldToScreenPoint(Find(w[1]).transform.position);
		}

		// What the player does not reach is refused with one line, and no frame runs.
		static bool Refuse(string why)
		{
			Print("Refused: " + why);
			return false;
		}

		static bool OnScreen(string[] w, out Vector2 p)
		{
			p = Point(w);
			// && binds tighter than ||, so Refuse runs only for a point off the screen. Points
			// exactly on the edges count as on screen.
			return p.x >= 0 && p.x <= Camera.ScreenWidth && p.y >= 0 && p.y <= Camera.ScreenHeight || Refuse(w[1] + " is not on the screen");
		}

		// The mouse goes down on a world object with an enabled collider; the object it was over before hears that it left.
		public static bool Click(GameObject go)
		{
			// The pattern also fails when there is no collider at all.
			if (go.GetComponent<Collider>() is not { enabled: true }) return Refuse(go.name + " has no enabled collider");
			// Exit and enter are sent only when the target changes. A repeated click on the same
			// object sends only OnMouseDown.
			if (hovered != go) { Engine.Broadcast(hovered, "OnMouseExit"); Engine.Broadcast(go, "OnMouseEnter"); }
			hovered = go;
			Engine.Broadcast(go, "OnMouseDown");
			return true;
		}

		// A UI control wired to a handler on go or its parents: the handler is called with the control's value (an
		// emptied field gives ""). A control that is not interactable refuses; a slider takes the value as a drag would.
		public static bool UI(GameObject go, string method, string value)
		{
			// A null here is allowed: an object with no control still reaches its handler.
			Selectable control = go.GetComponent<Selectable>();
			if (control != null && !control.interactable) return Refuse(go.name + " can't be pressed");
			// A slider takes the value within its range, and hands that on.
			if (control is Slider slider && value != null) { slider.value = Number(value); value = slider.value.ToString(CultureInfo.InvariantCulture); }
			// Searches go and then each parent in turn. The first component that answers ends the
			// search. If none answers, the command throws.
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (MonoBehaviour mb in t.gameObject.GetComponents(typeof(MonoBehaviour)))
					if (Engine.Message(mb, method, value ?? (TakesText(mb, method) ? "" : null), value != null)) return true;
			throw new ArgumentException($"No handler {method} on {go.name}");
		}

		/// <summary>
		/// Matches any overload with this name that takes a single string, public or not.
		/// </summary>
		static bool TakesText(MonoBehaviour mb, string method) =>
			mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Any(m => m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string));

		// other touches go: the trigger messages if either side has a trigger collider, the collision messages if both
		// have solid ones; go's scripts hear those they declare. Without a collider, other touches nothing.
		public static bool Hit(GameObject go, GameObject other)
		{
			// The collider on other may sit on a child.
			Collider with = other.GetComponent<Collider>() ?? other.GetComponentInChildren<Collider>();
			if (with == null) return Refuse(other.name + " has no collider");
			// All of go's colliders are collected, so one object can hear both trigger and
			// collision messages.
			Collider[] own = go.GetComponents(typeof(Collider)).Cast<Collider>().ToArray();
			bool otherTrigger = with.isTrigger;
			// The single contact is placed at other's position.
			var collision = new Collision { collider = with, contacts = new[] { new ContactPoint { point = other.transform.position } } };
			// Enter and Stay are both sent at once, before the frame that follows the command.
			if (otherTrigger || own.Any(c => c.isTrigger))
				foreach (string n in new[] { "OnTriggerEnter", "OnTriggerStay" }) Engine.Broadcast(go, n, with, true);
			if (!otherTrigger && own.Any(c => !c.isTrigger))
				foreach (string n in new[] { "OnCollisionEnter", "OnCollisionStay" }) Engine.Broadcast(go, n, collision, true);
			return true;
		}

		// The input ends: the app goes to the background, as a phone app that is closed, and every object hears it.
		public static void End()
		{
			// Every object in the scene is told it lost focus.
			foreach (GameObject go in Engine.SceneObjects()) Engine.Broadcast(go, "OnApplicationFocus", false, true);
		}

		// What the screen would show of an object: its state and the texts, sliders and buttons in it.
		public static void Show(GameObject go)
		{
			// Prints the header line first, then the texts, sliders and buttons below the object.
			Print($"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")} at {go.transform.position}");
			Show(go.transform, "");
		}

		static void Show(Transform t, string path)
		{
			foreach (Component c in t.gameObject.GetComponents(typeof(Component)))
			{
				// The object itself is shown by its own name. Children are shown by a slash path
				// relative to it.
				string where = path.Length == 0 ? t.name : path;
				if (c is Text text && text.enabled) Print($"  {where}: \"{text.text}\"");
				if (c is Slider slider) Print($"  {where}: {slider.value}/{slider.maxValue}");
				if (c is Button button) Print($"  {where}: {(button.interactable ? "can be pressed" : "can't be pressed")}");
			}
			// Inactive children are skipped along with everything below them. Disabled Texts are
			// skipped too.
			foreach (Transform child in t.Cast<Transform>().Where(c => c.gameObject.activeSelf))
				Show(child, (path.Length == 0 ? "" : path + "/") + child.name);
		}
	}
}
