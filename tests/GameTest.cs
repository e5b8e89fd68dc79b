using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh process state: no objects, no prefs, stand-ins cleared, no connection.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Scenes.Register();
		Host.Reset();
		PlayerPrefs.DeleteAll();
		GoogleIAB.Reset();
		EtceteraAndroid.Reset();
		AdMobAndroid.Reset();
		FlurryAndroid.Reset();
		Swarm.Reset();
		IxlaVel.Gaming.Engine._SocialShare.Reset();
		IxlaVel.Gaming.Plugins.DeviceDetailAndroid.SimCountryCode = "";
		SoundManager.IsGameSound = true;
		MainMenu.isRemoveAddsPurchased = false;
		Application.internetReachability = NetworkReachability.NotReachable;
		UnityEngine.Random.seed = 1;
	}

	/// <summary>No script threw.</summary>
	public virtual void Dispose()
	{
		Assert.Empty(Host.Errors);
	}

	protected static void StartMenu()
	{
		Host.Load("Menu");
		Host.Frame();
	}

	/// <summary>The game scene, past the tutorials unless asked for them.</summary>
	protected static void StartGame(bool tutorial = false)
	{
		if (!tutorial)
			foreach (string key in new[] { "Tuts_1", "Tuts_2", "Tuts_3", "Tuts_4", "Tuts_5" }) PlayerPrefs.SetInt(key, 1);
		Host.Load("InGame");
		Host.Frame();
	}

	protected static GameObject Holder { get { return GameObject.Find("ScriptHolder"); } }
	protected static GridManager Grid { get { return Holder.GetComponent<GridManager>(); } }
	protected static string Layer { get { return IxlaVel.Gaming.Engine.GameEngine.CurrentLayer; } }
	protected static void Tap(string name) { Player.Tap(name); }
	protected static void Swipe(string name, string direction) { Player.Swipe(name, direction); }
	protected static void Wait(float seconds) { Host.Run(seconds); }
	protected static string Text(string name) { return GameObject.Find(name).GetComponent<exSpriteFont>().text; }

	/// <summary>Stops the random insects, so a test drops its own.</summary>
	protected static void NoSpawns()
	{
		typeof(FliesMangaer).GetField("delayTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Holder.GetComponent<FliesMangaer>(), float.MaxValue);
	}

	/// <summary>An insect of the game's prefabs above a cell, set up as FliesMangaer spawns it.</summary>
	protected static FlyMovements Drop(GameObject[] kind, int colour, int cell, float height)
	{
		GameObject fly = (GameObject)UnityEngine.Object.Instantiate(kind[colour]);
		fly.name = kind[colour].name;
		fly.transform.position = new Vector3(Scenes.CellX[cell], height, -1);
		FlyMovements move = fly.GetComponent<FlyMovements>();
		move.scriptHolderObj = Holder;
		move.flyTypeObj = FlyMovements.FlyType.Move;
		move.speed = 1.2f;
		move.gridIndex = cell;
		return move;
	}

	/// <summary>The frog on a cell, by its collider-carrying colour child.</summary>
	protected static string FrogColour(int cell)
	{
		GameObject frog = Grid.frogOnCell(cell);
		return frog == null ? null : Player.Colour(frog, "frog");
	}
}
