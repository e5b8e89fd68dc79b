// The host's part: plays the game from commands, as a finger would, and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Player
{
	const float SwipeLength = 60;

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "tap": Tap(words[1]); break;
			case "swipe": Swipe(words[1], words[2]); break;
			case "wait": Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "ok": EtceteraAndroid.PressAlertButton(); Host.Frame(); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + words[0]); break;
		}
		return true;
	}

	/// <summary>Press and release on the active object of that name.</summary>
	public static void Tap(string name)
	{
		Vector3 at = ScreenPoint(name);
		Host.Press(at);
		Host.Frame();
		Host.Release(at);
		Host.Frame();
	}

	/// <summary>A quick swipe starting on the active object of that name.</summary>
	public static void Swipe(string name, string direction)
	{
		Vector3 at = ScreenPoint(name);
		Vector2 to = new Vector2(at.x, at.y);
		switch (direction)
		{
			case "up": to.y += SwipeLength; break;
			case "down": to.y -= SwipeLength; break;
			case "left": to.x -= SwipeLength; break;
			case "right": to.x += SwipeLength; break;
			default: throw new ArgumentException("direction: up, down, left or right");
		}
		Host.Press(at);
		Host.Frame();
		Host.Release(to);
		Host.Frame();
	}

	/// <summary>Where the newest active object of that name shows: an overlay's button before the one under it.</summary>
	public static Vector3 ScreenPoint(string name)
	{
		GameObject go = null;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.name == name) go = t.gameObject;
		if (go == null) throw new ArgumentException("no active object " + name);
		Collider box = go.collider ?? (go.transform.childCount > 0 ? go.transform.GetChild(0).collider : null);
		return Camera.main.WorldToScreenPoint(box != null ? box.bounds.center : go.transform.position);
	}

	/// <summary>The input layer, each active text, the frogs and the insects.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("layer: " + IxlaVel.Gaming.Engine.GameEngine.CurrentLayer);
		foreach (exSpriteFont text in UnityEngine.Object.FindObjectsOfType<exSpriteFont>())
			if (text.renderer == null || text.renderer.enabled)
				s.AppendLine(text.name + ": " + (text.text ?? "").Replace("\n", " | "));
		GameObject holder = GameObject.Find("ScriptHolder");
		if (holder != null)
		{
			GridManager grid = holder.GetComponent<GridManager>();
			foreach (GameObject frog in grid.FrogList)
				if (frog != null && frog.activeInHierarchy) s.AppendLine("frog: cell " + grid.getCurrFrogIndex(frog) + ", " + frog.name + ", " + Colour(frog, "frog"));
			foreach (FlyMovements fly in UnityEngine.Object.FindObjectsOfType<FlyMovements>())
				s.AppendLine("insect: " + fly.name + ", " + Colour(fly.gameObject, "fly") + ", height " + fly.transform.position.y.ToString("F1"));
		}
		return s.ToString();
	}

	public static string Colour(GameObject root, string tag)
	{
		foreach (Transform child in root.transform)
			if (child.tag == tag) return child.name;
		return "";
	}
}
