// Stand-in for the Unity engine, not the engine itself: built-in components and assets.
// No rendering, no sound output, no physics solving: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Camera : Behaviour
	{
		// The screen the stand-in maps onto: 800 x 600 pixels, 50 pixels a world unit, orthographic.
		public const float ScreenWidth = 800, ScreenHeight = 600, PixelsPerUnit = 50;

		public float farClipPlane = 1000;

		public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - ScreenWidth / 2) / PixelsPerUnit, c.y + (p.y - ScreenHeight / 2) / PixelsPerUnit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + ScreenWidth / 2, (p.y - c.y) * PixelsPerUnit + ScreenHeight / 2, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
	}

	public class Light : Behaviour
	{
		public float range = 10;
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		// Parameters as the scripts set them; the state is the one the host names (no state machine runs).
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly HashSet<string> triggers = new HashSet<string>();
		public string state = "";

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetTrigger(string name) => triggers.Add(name);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1, volume = 1;
		// The clips played with PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;
		float playedAt;
		int playedFrame;

		// A clip that does not loop plays for its length (and at least the frame it starts in).
		public bool isPlaying => playing && (loop || Engine.FrameCount == playedFrame || Time.unscaledTime - playedAt < (clip == null ? 0 : clip.length));

		public void Play() { playing = true; playedAt = Time.unscaledTime; playedFrame = Engine.FrameCount; }
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
	}

	public class Collider : Component
	{
		// The stand-in tests every collider as a sphere of this radius at its position.
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;

		public Rigidbody attachedRigidbody => GetComponentInParent(typeof(Rigidbody)) as Rigidbody;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Engine.FixedStep / mass); break;
				case ForceMode.Acceleration: velocity += force * Engine.FixedStep; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) => AddForce(transform.rotation * force, mode);

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = position - explosionPosition;
			float distance = d.magnitude;
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			Vector3 dir = (d.normalized + Vector3.up * upwardsModifier).normalized;
			AddForce(dir * (explosionForce * falloff), mode);
		}

		public void MovePosition(Vector3 p) => transform.position = p;

		public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			Collider own = GetComponentInChildren<Collider>();
			float r = own != null ? own.radius : 0;
			Transform root = transform;
			hitInfo = Physics.Cast(position, r, direction, maxDistance, c => c.transform != root && !IsChildOf(c.transform, root)).FirstOrDefault();
			return hitInfo.collider != null;
		}

		static bool IsChildOf(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (t == root) return true;
			return false;
		}
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders() =>
			Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		// A sphere of radius r moved from origin along direction: every collider it meets, nearest first; with
		// overlaps, also those it starts in, at distance 0.
		internal static IEnumerable<RaycastHit> Cast(Vector3 origin, float r, Vector3 direction, float maxDistance, Func<Collider, bool> filter = null, bool overlaps = false)
		{
			Vector3 dir = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				if (filter != null && !filter(c)) continue;
				Vector3 centre = c.transform.position;
				float reach = c.radius + r;
				Vector3 oc = origin - centre;
				float b = Vector3.Dot(oc, dir), q = Vector3.Dot(oc, oc) - reach * reach;
				// As in Unity, a ray or sweep does not hit a collider it starts inside; SphereCastAll gives it at distance 0.
				if (q <= 0 && overlaps) hits.Add(new RaycastHit { collider = c, distance = 0, normal = -dir, point = origin });
				float disc = b * b - q;
				if (q <= 0 || disc < 0 || b > 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t > maxDistance) continue;
				Vector3 at = origin + dir * t;
				Vector3 normal = (at - centre).normalized;
				hits.Add(new RaycastHit { collider = c, distance = t, normal = normal, point = centre + normal * c.radius });
			}
			return hits.OrderBy(h => h.distance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(origin, 0, direction, maxDistance).Any();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = Cast(origin, 0, direction, maxDistance).FirstOrDefault();
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => Cast(ray.origin, 0, ray.direction, maxDistance).ToArray();

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) =>
			Cast(origin, radius, direction, maxDistance, overlaps: true).ToArray();

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

		/// <summary>
		/// Does nothing in this stub; in Unity the two colliders stop colliding with each other.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class LineRenderer : Renderer
	{
		public readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSize = 1;
		// Host settings: how long one play lasts, whether it loops, whether it starts when its object wakes.
		public float duration = 1;
		public bool loop, playOnAwake = true;
		bool playing;
		float playedAt;

		public bool isPlaying => playing && (loop || Time.time - playedAt < duration);
		public bool isStopped => !isPlaying;

		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() => playing = false;
	}

	public static class Cursor
	{
		/// <summary>
		/// Does nothing in this stub; Unity changes the cursor image.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public static class RectTransformUtility
	{
		// The rectangle is sizeDelta wide and high, centred on the transform's position: in screen units, or, under a
		// world-space canvas, in world units seen through the camera.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 c = rect.position;
			Vector2 size = rect.sizeDelta;
			Canvas canvas = rect.GetComponentInParent(typeof(Canvas)) as Canvas;
			if (canvas != null && canvas.renderMode == RenderMode.WorldSpace && cam != null)
			{
				c = cam.WorldToScreenPoint(c);
				size = new Vector2(size.x * Camera.PixelsPerUnit, size.y * Camera.PixelsPerUnit);
			}
			return Math.Abs(screenPoint.x - c.x) <= size.x / 2 && Math.Abs(screenPoint.y - c.y) <= size.y / 2;
		}

		/// <summary>
		/// Ignores cam and the rect's rotation and scale, and always returns true in this stub.
		/// Unity maps the point through the camera and the rect's transform, and returns false when
		/// the rect's plane is not hit.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 c = rect.position;
			localPoint = new Vector2(screenPoint.x - c.x, screenPoint.y - c.y);
			return true;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		/// <summary>
		/// Accepts any name and always returns true in this stub. Unity returns false for a name
		/// that is not an exposed parameter.
		/// </summary>
		public bool SetFloat(string name, float value) { floats[name] = value; return true; }
		public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; private set; }

		void OnEnable() => current = this;

		// True when that finger (or else the mouse) is over an active UI element with a rect: a Graphic or Selectable
		// under an enabled Canvas, not the canvas itself.
		public bool IsPointerOverGameObject(int pointerId)
		{
			Vector2 at = Input.touches.Where(t => t.fingerId == pointerId).Select(t => t.position).DefaultIfEmpty((Vector2)Input.mousePosition).First();
			return Engine.SceneObjects().Any(g => g.activeInHierarchy && g.transform is RectTransform rect && g.GetComponent<Canvas>() == null
				&& g.components.Any(c => (c is UI.Graphic || c is UI.Selectable) && ((Behaviour)c).enabled)
				&& rect.GetComponentInParent(typeof(Canvas)) is Canvas canvas && canvas.enabled
				&& RectTransformUtility.RectangleContainsScreenPoint(rect, at, Camera.main));
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic { }

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : EventSystems.UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		float current;
		public float minValue, maxValue = 1;
		// As in Unity, a value set stays within the range.
		public float value { get => current; set => current = Math.Min(Math.Max(value, minValue), maxValue); }
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}
}

namespace UnityEngine.Events
{
	// The scripts name this namespace only in `using` lines.
	public class UnityEvent { }
}

namespace UnityEngine.SceneManagement
{
	// The scripts name this namespace only in `using` lines.
	public static class SceneManager { }
}
