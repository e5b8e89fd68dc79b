// Stand-in for Unity's object model (UnityEngine 4.x): Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original) { return Host.Clone(original); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.ScheduleDestroy(obj, t); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.Live())
			{
				if (go is T) found.Add(go as T);
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) found.Add(c as T);
			}
			return found.ToArray();
		}
		/// <summary>
		/// ToString gives the bare name, while Unity's also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, isPrefab;
		/// <summary>
		/// Any string can be set as the tag here; Unity throws if the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }
		public GameObject() : this("New Game Object") { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (register) Host.scene.Add(this);
		}

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (!isPrefab) c.Refresh();
			return c;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) found.Add((T)(object)c);
			return found.ToArray();
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the method of that name, private too, on every script of this object.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.Call((MonoBehaviour)c, methodName, value);
		}

		/// <summary>
		/// The whole name must match exactly. Unity also treats a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Live()) if (go.name == name) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.Live()) if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public Camera camera { get { return go.camera; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		internal virtual void Refresh() { }
	}

	/// <summary>Position is the parent's position plus the parent's scale times localPosition; rotation is kept, not applied.</summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				// Changing parent leaves localPosition untouched, so the world position moves with
				// the new parent. Unity's parent setter keeps the world position instead.
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 d = value - parentT.position, s = parentT.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		/// <summary>
		/// World eulerAngles is just the local angles here, with no parent rotation combined,
		/// unlike Unity.
		/// </summary>
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>A direct child by name, active or not.</summary>
		public Transform FindChild(string name)
		{
			foreach (Transform t in children) if (t.name == name && !t.destroyed) return t;
			return null;
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) { t = t.FindChild(part); if (t == null) break; }
			return t;
		}
		public void Translate(Vector3 translation) { position = position + translation; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; Refresh(); } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal float resumeAt;
		internal Coroutine waitFor;

		/// <summary>Runs to the next yield; false once finished.</summary>
		internal bool Step()
		{
			frame = Time.frameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return false; }
			}
			catch (Exception e) { Host.LogException(e); done = true; return false; }
			object y = routine.Current;
			waitFor = y as Coroutine;
			resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
			return true;
		}
		internal bool Ready { get { return frame != Time.frameCount && (waitFor == null || waitFor.done) && Time.time >= resumeAt; } }
	}

	/// <summary>Scripts get Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnTriggerEnter by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, live, started;

		internal override void Refresh()
		{
			if (destroyed || go.isPrefab || Host.building) return;
			bool act = go.activeInHierarchy;
			if (act && !awoken) { awoken = true; Host.Call(this, "Awake", null); }
			bool now = act && awoken && enabled && !destroyed;
			if (now == live) return;
			live = now;
			Host.Call(this, now ? "OnEnable" : "OnDisable", null);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			if (c.Step()) Host.coroutines.Add(c);
			return c;
		}
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}
}
