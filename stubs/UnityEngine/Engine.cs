// Stand-in for the Unity engine, not the engine itself: time, input, application, resources,
// and the player loop that the host (the start, or a test) drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;

		/// <summary>
		/// Only this project's player loop sets these, moving them a fixed step each frame
		/// (1/targetFrameRate, or 0.02 s when none is set), whereas Unity measures the real time
		/// between frames.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> current = new List<Touch>();
		static Vector2 lastTapAt;
		static float lastTapTime = -10;
		static int lastTapCount;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => current.Count;
		public static Touch[] touches => current.ToArray();
		public static Touch GetTouch(int index) => current[index];
		/// <summary>
		/// A button name the host never pressed simply gives false here, as GetAxis gives 0 for any
		/// unset name. Unity throws ArgumentException for a button or axis not set up in its input
		/// settings.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		// Host: input for the next frame.
		public static void PressButton(string name) => buttons.Add(name);
		public static void PressKey(KeyCode key) => keys.Add(key);
		public static void SetAxis(string name, float value) => axes[name] = value;

		// Host: a finger goes down at a screen point, beside the fingers still held; a second tap at the same place within
		// half a second counts 2.
		public static void TouchDown(Vector2 at)
		{
			bool again = Time.unscaledTime - lastTapTime < 0.5f && (at - lastTapAt).x * (at - lastTapAt).x + (at - lastTapAt).y * (at - lastTapAt).y < 100;
			lastTapCount = again ? lastTapCount + 1 : 1;
			lastTapAt = at;
			lastTapTime = Time.unscaledTime;
			mousePosition = at;
			current.RemoveAll(t => t.phase == TouchPhase.Ended);
			current.Add(new Touch { fingerId = current.Count, position = at, tapCount = lastTapCount, phase = TouchPhase.Began });
		}

		// Host: the last finger put down comes up.
		public static void TouchUp()
		{
			if (current.Count == 0) return;
			Touch t = current[current.Count - 1];
			t.phase = TouchPhase.Ended;
			current[current.Count - 1] = t;
		}

		internal static void EndFrame()
		{
			buttons.Clear();
			keys.Clear();
			axes.Clear();
			current.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < current.Count; i++) { Touch t = current[i]; t.phase = TouchPhase.Stationary; current[i] = t; }
		}

		internal static void Reset()
		{
			EndFrame();
			current.Clear();
			lastTapTime = -10;
			mousePosition = Vector3.zero;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Settable here, while Unity's persistentDataPath is read-only.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "Game");
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) => LoadLevel(Engine.SceneNames[index]);
		public static void LoadLevel(string name) => Engine.pendingLevel = name;
		public static void Quit() => Engine.QuitRequested = true;
		/// <summary>
		/// Only logs the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) => Engine.Log("OpenURL " + url);

		/// <summary>
		/// Writes the same fixed bytes whatever the scene shows and ignores superSize, unlike
		/// Unity, which captures the rendered frame.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) =>
			File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
	}

	public static class Resources
	{
		static readonly SortedDictionary<string, Func<Object>> factories = new SortedDictionary<string, Func<Object>>(StringComparer.Ordinal);
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// Host: an asset at a path, built the first time it is loaded; Fallback answers paths with no asset.
		public static void Register(string path, Func<Object> factory) => factories[path] = factory;
		public static Func<string, Object> Fallback;

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset)) return asset;
			if (factories.TryGetValue(path, out Func<Object> factory))
			{
				Engine.buildingAssets++;
				try { asset = factory(); }
				finally { Engine.buildingAssets--; }
				asset.name = path.Substring(path.LastIndexOf('/') + 1);
			}
			else asset = Fallback?.Invoke(path);
			if (asset != null) loaded[path] = asset;
			return asset;
		}

		public static Object[] LoadAll(string path) =>
			factories.Keys.Where(k => k.LastIndexOf('/') == path.TrimEnd('/').Length && k.StartsWith(path.TrimEnd('/') + "/"))
				.Select(Load).ToArray();

		internal static void Reset() => loaded.Clear();
	}

	// The player loop and the host's handle on it.
	public static class Engine
	{
		public const float FixedStep = 0.02f;
		// A frame lasts as long as the target frame rate asks (50 a second when none is set).
		static float FrameStep => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : FixedStep;

		public static Action<string> Log = Console.WriteLine;
		public static Action<string> LogError = m => Console.WriteLine("Error: " + m);
		// The build order of the scenes (LoadLevel's index) and what builds one by name.
		public static string[] SceneNames = new string[0];
		public static Action<string> BuildScene;
		public static bool QuitRequested;
		public static int FrameCount { get; private set; }

		internal static string pendingLevel;
		internal static int buildingAssets;
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static float fixedTime;

		internal static void Register(GameObject go)
		{
			if (buildingAssets > 0) return;
			go.inScene = true;
			scene.Add(go);
		}

		public static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed).ToList();

		internal static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0], rest = path.Substring(first.Length).TrimStart('/');
				foreach (GameObject root in SceneObjects().Where(g => g.transform.parent == null && g.name == first && g.activeInHierarchy))
				{
					Transform t = rest.Length == 0 ? root.transform : root.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// Starts afresh: an empty scene, clock at zero, no input, assets rebuilt when next loaded.
		public static void Reset()
		{
			foreach (GameObject go in scene.ToList()) go.destroyed = true;
			foreach (Component c in scene.SelectMany(g => g.components)) c.destroyed = true;
			scene.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			Resources.Reset();
			Input.Reset();
			pendingLevel = null;
			QuitRequested = false;
			FrameCount = 0;
			fixedTime = 0;
			Time.time = Time.unscaledTime = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
		}

		// Loads a scene now: clears the old one (but what is kept across loads), builds the new one and wakes it.
		public static void LoadScene(string name)
		{
			pendingLevel = null;
			DestroyRoots(all: false);
			Application.loadedLevel = Array.IndexOf(SceneNames, name);
			Time.timeSinceLevelLoad = 0;
			BuildScene?.Invoke(name);
			WakeAll();
		}

		// Destroys the scene's root objects, all of them or those not kept across loads.
		static void DestroyRoots(bool all)
		{
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && (all || !g.dontDestroy) && !g.destroyed).ToList()) DestroyNow(go);
		}

		static void WakeAll()
		{
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) Wake(go);
		}

		// Awake and OnEnable for what is active under go and not yet awake.
		static void Wake(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
			{
				if (c.destroyed) continue;
				if (!c.awoken)
				{
					c.awoken = true;
					if (c is ParticleSystem ps && ps.playOnAwake) ps.Play();
					Message(c, "Awake");
				}
				if (c is not Behaviour b || b.enabled) Message(c, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (nowActive) { Wake(go); return; }
			foreach (Component c in Subtree(go).SelectMany(g => g.components).ToList())
				if (c.awoken && (c is not Behaviour b || b.enabled)) Message(c, "OnDisable");
		}

		static IEnumerable<GameObject> Subtree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)));

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.enabled && !go.destroyed) yield return mb;
			}
		}

		// One frame of the player loop.
		public static void RunFrame()
		{
			FrameCount++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += FrameStep;
			Time.timeSinceLevelLoad += Time.deltaTime;

			StartPending();

			fixedTime += Time.deltaTime;
			while (fixedTime >= FixedStep - 1e-6f)
			{
				fixedTime -= FixedStep;
				Time.deltaTime = FixedStep * Time.timeScale;
				foreach (MonoBehaviour mb in Live().Where(m => m.started).ToList()) if (mb.enabled && !mb.destroyed) Message(mb, "FixedUpdate");
				foreach (Rigidbody rb in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
					if (!rb.isKinematic && !rb.destroyed) rb.transform.position += rb.velocity * FixedStep;
			}

			Time.deltaTime = FrameStep * Time.timeScale;
			foreach (MonoBehaviour mb in Live().Where(m => m.started).ToList()) if (mb.enabled && !mb.destroyed) Message(mb, "Update");

			RunInvokes();
			foreach (Coroutine co in coroutines.ToList()) Step(co);
			coroutines.RemoveAll(c => c.done);

			foreach (var d in doomed.Where(d => d.due <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
			// Quit ends the game at the end of the frame: every object is destroyed and hears OnDestroy.
			if (QuitRequested) DestroyRoots(all: true);
			else if (pendingLevel != null) LoadScene(pendingLevel);
		}

		// Gives Start to the enabled scripts that have not had it yet, as Unity does before the next physics step and input.
		public static void StartPending()
		{
			foreach (MonoBehaviour mb in Live().ToList())
				if (!mb.started && mb.enabled && !mb.destroyed) { mb.started = true; Message(mb, "Start"); }
		}

		// Runs frames for that much time (unscaled, so that a paused game still lets the host go on).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < frames && !QuitRequested; i++) RunFrame();
		}

		// Messages: methods found by name, public or not, as Unity finds them.
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
			return methods[(type, name)] = list.ToArray();
		}

		// Calls a message on a component; true when it has a receiver.
		public static bool Message(Component c, string name, object value = null, bool hasValue = false)
		{
			if (c is not MonoBehaviour mb) return false;
			MethodInfo[] candidates = Methods(c.GetType(), name);
			if (candidates.Length == 0) return false;
			MethodInfo m = candidates.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? candidates[0];
			object[] args = new object[0];
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				object arg = value;
				if (arg != null && !p.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture);
				if (arg == null && p.IsValueType) arg = Activator.CreateInstance(p);
				args = new[] { arg };
			}
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Error(c, name, e.InnerException); }
			catch (Exception e) { Error(c, name, e); }
			return true;
		}

		static void Error(Component c, string name, Exception e)
		{
			string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
			LogError($"{e.GetType().Name}: {e.Message} ({c.GetType().Name}.{name} on {c.go?.name}) {at}");
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToList())
					if (!c.destroyed && Message(c, name, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				LogError($"SendMessage {name} has no receiver! ({go.name})");
		}

		// Sends a message to every script on go (trigger and collision contacts, mouse messages, focus).
		public static void Broadcast(GameObject go, string name, object value = null, bool hasValue = false)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList())
				if (!c.destroyed && c is Behaviour b && b.enabled) Message(c, name, value, hasValue);
		}

		// Coroutines: the first step runs at once, the rest after each frame's Update.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || co.owner.go.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
			if (co.steppedFrame == FrameCount) return;
			if (co.waitUntil > Time.time + 1e-5f) return;
			if (co.waitingOn != null && !co.waitingOn.done) return;
			co.steppedFrame = FrameCount;
			co.waitingOn = null;
			co.waitUntil = 0;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Error(co.owner, "coroutine", e); return; }
			switch (co.routine.Current)
			{
				case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; break;
				case Coroutine c: co.waitingOn = c; break;
				case IEnumerator nested: co.waitingOn = StartCoroutine(co.owner, nested); break;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) => invokes.Add((owner, method, Time.time + time, rate));
		internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
		internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == (object)owner && i.method == method);

		static void RunInvokes()
		{
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (var i in invokes.ToList())
			{
				if (i.due > Time.time + 1e-5f || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.rate > 0) invokes.Add((i.owner, i.method, i.due + i.rate, i.rate));
				Message(i.owner, i.method);
			}
		}

		// Destroy: at the end of the frame, or after the delay.
		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			doomed.Add((obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.destroyed) return;
				// The object's scripts hear OnDestroy first: a child they detach then lives on.
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.transform.parentTransform?.children.Remove(go.transform);
				go.destroyed = true;
				scene.Remove(go);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform) { DestroyNow(comp.go); return; }
				DestroyComponent(comp);
				comp.go.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken && c.go.activeInHierarchy && (c is not Behaviour b || b.enabled)) Message(c, "OnDisable");
			if (c.awoken) Message(c, "OnDestroy");
			c.destroyed = true;
		}

		// Instantiate: copies the tree with its components; references into the tree point at the copies.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && pair.Value is Component to && from is not Transform) CopyFields(from, to, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.inScene) Wake(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			if (source.transform is RectTransform rect) copy.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
			foreach (Component c in source.components.Where(c => !c.destroyed))
			{
				Component to = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				if (c is Transform t) copy.transform.Adopt(t);
				map[c] = to;
			}
			foreach (Transform child in source.transform.children.Where(c => !c.destroyed))
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
				childCopy.transform.Adopt(child);
			}
			return copy;
		}

		// As Unity's serializer does: a script's serialized strings, arrays, lists and plain classes are never null.
		internal static void InitSerializedFields(Component c)
		{
			if (c.GetType().Assembly == typeof(Engine).Assembly) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsNotSerialized || f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
				else if (t.IsClass && t.IsSerializable && t.Assembly == c.GetType().Assembly && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		static readonly HashSet<string> engineFields = new HashSet<string> { "go", "awoken", "started", "destroyed", "objectName" };

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engineLevel = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineFields.Contains(f.Name) || f.IsInitOnly && !engineLevel) continue;
					if (!engineLevel && (!f.IsPublic || f.IsNotSerialized)) continue;
					object value = f.GetValue(from);
					if (f.IsInitOnly) { CopyInto(value, f.GetValue(to)); continue; }
					f.SetValue(to, Remap(value, map));
				}
			}
		}

		static void CopyInto(object from, object to)
		{
			if (from is IDictionary fd && to is IDictionary td) { td.Clear(); foreach (DictionaryEntry e in fd) td[e.Key] = e.Value; }
			else if (from is IList fl && to is IList tl && !tl.IsFixedSize) { tl.Clear(); foreach (object o in fl) tl.Add(o); }
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
			// Each copy of a renderer gets its own material, as Renderer.material gives in Unity.
			if (value is Material material) return new Material { name = material.name, color = material.color };
			if (value is Array array && !(value is string))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in list) copy.Add(Remap(o, map));
				return copy;
			}
			return value;
		}
	}
}
