// Stand-in for the Unity player loop: the host side that the example and the tests use to build scenes, step frames and press on the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Host side: not part of Unity's API.</summary>
	public static class Host
	{
		public const float FrameTime = 1f / 30f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static string pendingLevel;
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<string> overlaps = new HashSet<string>();
		static bool pendingDown, pendingUp;

		/// <summary>What the scripts threw; each was logged and the frame went on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

		/// <summary>Turns a built object into a template outside the scene.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) { g.isPrefab = true; scene.Remove(g); }
			return go;
		}

		/// <summary>Destroys the scene now and builds the named one.</summary>
		public static void Load(string sceneName)
		{
			pendingLevel = null;
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			building = true;
			try { scenes[sceneName](); }
			finally { building = false; }
			Application.loadedLevelName = sceneName;
			Time.timeSinceLevelLoad = 0;
			foreach (GameObject go in scene.ToArray()) Refresh(go);
		}

		/// <summary>Clears every object, timer and input; the registered scenes stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			scene.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); Errors.Clear(); overlaps.Clear();
			pendingLevel = null;
			Time.time = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = Time.deltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			pendingDown = pendingUp = Input.down = Input.up = false;
		}

		public static void Press(Vector2 screenPoint) { Input.mousePosition = screenPoint; pendingDown = true; }
		public static void Release(Vector2 screenPoint) { Input.mousePosition = screenPoint; pendingUp = true; }

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
		}

		/// <summary>One frame: Start, Update, Invoke, coroutines, LateUpdate, triggers, OnGUI, destroys, level load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			// Real time here moves by the fixed frame length on every frame, not by the wall-clock
			// time that Unity measures.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.down = pendingDown; Input.up = pendingUp;
			pendingDown = pendingUp = false;

			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (b.live && !b.started) { b.started = true; Call(b, "Start", null); }
			Each(all, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at) continue;
				invokes.Remove(i);
				Call(i.owner, i.method, null);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (c.Ready && !c.Step()) coroutines.Remove(c);
			}
			Each(Behaviours(), "LateUpdate");
			// Triggers are checked here, after LateUpdate, whereas Unity delivers trigger messages
			// in its physics step before Update.
			Triggers();
			Each(Behaviours(), "OnGUI");

			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (Time.time < d.Value) continue;
				doomed.Remove(d);
				if (d.Key is GameObject) DestroyNow((GameObject)d.Key);
				else DestroyComponent((Component)d.Key);
			}
			Input.down = Input.up = false;
			if (pendingLevel != null) Load(pendingLevel);
		}

		static void Each(List<MonoBehaviour> all, string message)
		{
			foreach (MonoBehaviour b in all) if (b.live && b.started) Call(b, message, null);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in scene)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		/// <summary>A trigger that newly overlaps a collider sends OnTriggerEnter to both objects' scripts.</summary>
		static void Triggers()
		{
			List<Collider> cs = new List<Collider>(Colliders());
			HashSet<string> now = new HashSet<string>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					Collider a = cs[i], b = cs[j];
					// Neither object needs a Rigidbody, and only OnTriggerEnter is sent. Unity
					// needs a Rigidbody on one of the two and also sends OnTriggerStay and
					// OnTriggerExit.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
					string key = a.GetHashCode() + ":" + b.GetHashCode();
					now.Add(key);
					if (overlaps.Contains(key)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			overlaps = now;
		}

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.components)
					if (c is Collider && !c.destroyed && ((Collider)c).enabled) yield return (Collider)c;
		}

		static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform t in root.transform) list.AddRange(Tree(t.gameObject));
			return list;
		}

		internal static void Refresh(GameObject go)
		{
			foreach (GameObject g in Tree(go))
				foreach (Component c in g.components.ToArray()) c.Refresh();
		}

		/// <summary>Finds a script's method by name, private ones too, and calls it; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
				methods[key] = m;
			}
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform t in go.transform) DestroyNow(t.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			go.transform.parent = null;
			scene.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			c.destroyed = true;
			// A destroyed script gets only OnDisable here, while Unity also calls its OnDestroy.
			if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call((MonoBehaviour)c, "OnDisable", null); }
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		/// <summary>Clones the whole hierarchy with its scripts' public fields; references inside it point inside the copy.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
			foreach (GameObject g in Tree(copy)) scene.Add(g);
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.active = src.active;
			map[src] = dst;
			foreach (Component c in src.components)
			{
				Component d = c is Transform ? dst.transform : (Component)Activator.CreateInstance(c.GetType());
				if (!(c is Transform)) dst.Attach(d);
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform t in src.transform) CloneTree(t.gameObject, map, pairs).transform.parent = dst.transform;
			return dst;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && t.Namespace != "UnityEngine" && !f.IsDefined(typeof(SerializeField), false)) continue;
					// Every public field is copied, whether or not Unity can serialize its type.
					// In Unity's Instantiate, fields of types it does not serialize, such as
					// dictionaries, keep the clone's initial values instead.
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null) && map.ContainsKey(o)) return map[o];
			// A Material that is not part of the cloned hierarchy is duplicated here, whereas
			// Unity's Instantiate keeps a reference to the same material.
			if (value is Material) return new Material((Material)value);
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value) l.Add(Remap(e, map));
				return l;
			}
			return value;
		}
	}
}
