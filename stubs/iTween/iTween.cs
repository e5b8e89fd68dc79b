// Stand-in for the iTween tween library: MoveTo, RotateTo and ScaleTo really move, turn or scale the target over time, then send "oncomplete".
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		/// <summary>
		/// Only three of iTween's many easing curves exist here.
		/// </summary>
		linear,
		easeInBack,
		easeOutBack
	}

	enum Kind { Move, Rotate, Scale }

	Kind kind;
	bool isLocal;
	Vector3 from;
	Vector3 to;
	float time;
	EaseType easeType;
	bool ignoreTimeScale;
	float startTime;
	string onComplete;
	GameObject onCompleteTarget;
	bool launched;
	bool finished;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			hash.Add(args[i], args[i + 1]);
		return hash;
	}

	// Keys: "position" (Vector3), "x", "y", "islocal" (of localPosition, else position).
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move, "position");
	}

	// Keys: "x", "y" (eulerAngles axes; localEulerAngles when "islocal").
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate, null);
	}

	// Keys: "scale" (Vector3), "x", "y" (localScale axes).
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Scale, "scale");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, string vectorKey)
	{
		bool isLocal = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 from = Read(target.transform, kind, isLocal);
		Vector3 to = from;
		// The value must be a Vector3 here, while real iTween also accepts a Transform for this
		// key.
		if (vectorKey != null && args.Contains(vectorKey))
			to = (Vector3)args[vectorKey];
		if (args.Contains("x"))
			to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y"))
			to.y = Convert.ToSingle(args["y"]);

		// A new tween of the same kind on the same target replaces the running one.
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind && !running.finished)
			{
				running.finished = true;
				Destroy(running);
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.isLocal = isLocal;
		tween.from = from;
		tween.to = to;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		// easetype must be an EaseType value here. A string name, which iTween accepts, fails this
		// cast.
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.onComplete = args.Contains("oncomplete") ? (string)args["oncomplete"] : null;
		tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		tween.startTime = tween.ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		tween.launched = true;
	}

	void Update()
	{
		if (finished)
			return;
		if (!launched)
		{
			// A copy made by Instantiate (its tween settings are not copied): it does nothing.
			finished = true;
			Destroy(this);
			return;
		}
		float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		float percent = time > 0f ? (now - startTime) / time : 1f;
		if (percent < 1f)
		{
			float e = Ease(easeType, percent);
			Vector3 v;
			if (kind == Kind.Rotate)
				v = new Vector3(Clerp(from.x, to.x, e), Clerp(from.y, to.y, e), Clerp(from.z, to.z, e));
			else
				v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
			Write(transform, kind, isLocal, v);
			return;
		}

		finished = true;
		Write(transform, kind, isLocal, to);
		// Other keys such as delay, looptype or oncompleteparams are ignored, and oncomplete is
		// sent with no argument, while iTween honours them.
		if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			onCompleteTarget.SendMessage(onComplete);
		Destroy(this);
	}

	static Vector3 Read(Transform t, Kind kind, bool isLocal)
	{
		if (kind == Kind.Move)
			return isLocal ? t.localPosition : t.position;
		if (kind == Kind.Rotate)
			return isLocal ? t.localEulerAngles : t.eulerAngles;
		return t.localScale;
	}

	static void Write(Transform t, Kind kind, bool isLocal, Vector3 v)
	{
		if (kind == Kind.Move)
		{
			if (isLocal)
				t.localPosition = v;
			else
				t.position = v;
		}
		else if (kind == Kind.Rotate)
		{
			if (isLocal)
				t.localEulerAngles = v;
			else
				t.eulerAngles = v;
		}
		else
			t.localScale = v;
	}

	// Eased fraction of the way (back easings overshoot, s = 1.70158).
	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
		case EaseType.easeInBack:
			return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack:
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		default:
			return t;
		}
	}

	// iTween's angle lerp: the short way round.
	static float Clerp(float start, float end, float value)
	{
		float diff = end - start;
		if (diff < -180f)
			return start + ((360f - start) + end) * value;
		if (diff > 180f)
			return start - ((360f - end) + start) * value;
		return start + diff * value;
	}
}
