// Stand-in for Unity's engine modules (UnityEngine 4.x): time, input, physics, camera, rendering, audio, prefs, application.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Simulated frame by frame by the host side.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 600;
		public static int height = 1000;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class LocationService
	{
		/// <summary>No GPS here.</summary>
		public bool isEnabledByUser { get { return false; } }
	}

	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Touch input is fixed at none in this stub: touchCount is 0 and touches is empty, while
		/// Unity reports the device's current touches.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
		public static readonly LocationService location = new LocationService();
	}

	/// <summary>In memory for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		/// <summary>
		/// Save has an empty body here, unlike Unity, which writes the preferences to persistent
		/// storage.
		/// </summary>
		public static void Save() { }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>This machine's network state; a test may set it.</summary>
		public static NetworkReachability internetReachability = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		/// <summary>The build output folder.</summary>
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		/// <summary>
		/// DrawLine does nothing in this stub, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class GUI
	{
		/// <summary>True when this frame's release falls in the rect (GUI y counts from the top).</summary>
		public static bool Button(Rect position, string text)
		{
			return Input.up && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; floats = new Dictionary<string, float>(source.floats); }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	/// <summary>Nothing is drawn; each renderer has its own material.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Only the name is kept. Length, channels, frequency and both flags are ignored, while
		/// Unity creates a clip with that many samples.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	/// <summary>No sound device: it keeps the state.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Every clip plays for a placeholder length of game time.</summary>
	public class Animation : Behaviour
	{
		public const float ClipLength = 0.3f;
		[NonSerialized] float endTime = -1;
		public bool isPlaying { get { return Time.time < endTime; } }
		public bool Play() { endTime = Time.time + ClipLength; return true; }
		public void Stop() { endTime = -1; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// The base collider gives a zero-size box at the object's position, whereas Unity gives
		/// the collider's real world-space bounds.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>An axis-aligned box in world space, with the lossy scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 sz = Vector3.Scale(s, size);
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Math.Abs(sz.x), Math.Abs(sz.y), Math.Abs(sz.z)));
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest enabled collider on an active object; one that holds the origin is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Collider c in Host.Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t = Entry(origin, dir, b);
				if (t >= 0 && t <= distance && t < best)
				{
					best = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
				}
			}
			return hitInfo.collider != null;
		}

		static float Entry(Vector3 o, Vector3 d, Bounds b)
		{
			float tMin = 0, tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < lo[i] || os[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
				if (tMin > tMax) return -1;
			}
			return tMin;
		}
	}

	/// <summary>Orthographic, looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// With no enabled camera tagged MainCamera, this falls back to the first enabled camera
		/// found, where Unity returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Host.Live())
				{
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (go.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / halfWidth * Screen.width / 2f + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 c = transform.position;
			Vector3 o = new Vector3((s.x - Screen.width / 2f) / (Screen.width / 2f) * halfWidth + c.x,
				(s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize + c.y, c.z);
			return new Ray(o, Vector3.forward);
		}
	}
}
