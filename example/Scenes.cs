// The host's part: builds the scenes as the engine would load them, with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the three scenes that Register hands to Host under the names Splash, Menu and InGame.
/// Each builder makes a camera and a tree of named GameObjects, adds the game's components, wires
/// their fields, and passes reusable subtrees to Host.Prefab. Obj, Label, Box and MakeButton are
/// the shared building steps. The names and tags they set are what the game's scripts and Player
/// look up, so renaming one breaks a lookup elsewhere. Fonts must run before any MakeButton in a
/// scene, because button labels take brownFont from the static field it fills.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Parallel to tints: index i names and tints the same colour everywhere below, so the two
	/// arrays must keep the same order and length of four.
	/// </summary>
	public static readonly string[] Colours = { "Blue", "Green", "Red", "Yellow" };
	static readonly Color[] tints = { Color.blue, Color.green, Color.red, Color.yellow };
	/// <summary>The grid cells' x; 1.5 apart so that the scripts' 1.1 distance checks hold.</summary>
	public static readonly float[] CellX = { -2.25f, -0.75f, 0.75f, 2.25f };
	/// <summary>
	/// Every cell shares this y, so the four cells form one row at the bottom.
	/// </summary>
	public const float CellY = -3f;
	/// <summary>
	/// Static, so the values outlive one scene; Fonts replaces them each time Menu or InGame is
	/// built.
	/// </summary>
	static exBitmapFont brownFont, yellowFont;

	public static void Register()
	{
		Host.Register("Splash", Splash);
		Host.Register("Menu", Menu);
		Host.Register("InGame", InGame);
	}

	static void Splash()
	{
		// Player.ScreenPoint and the button hit test both project through Camera.main, so each
		// scene needs this camera before any input arrives.
		MakeCamera();
		GameObject quad = Obj("Quad", null, 0, 0, 0);
		quad.AddComponent<Renderer>();
		quad.AddComponent<ProgressBar>();
		Obj("SplashScreen", null, 0, 0, 0).AddComponent<SplashScreen>().quadObj = quad;
	}

	static void Menu()
	{
		// Must come before the MakeButton calls below, or their labels would get a null fontInfo.
		Fonts();
		MakeCamera();
		Obj("IxlaVelShare", null, 0, 0, 0).AddComponent<SocialShare>();
		string[] names = { "PlayGame", "Share", "HighScore", "Settings", "Help" };
		for (int i = 0; i < names.Length; i++)
			MakeButton(names[i], null, 0, 2 - i * 1.2f, "Base", "mainMenuClickEvent", true).gameObject.AddComponent<BufferManager>().bufferWidth = 60;

		GameObject holder = Obj("MainMenu", null, 0, 0, 0);
		MainMenu menu = holder.AddComponent<MainMenu>();
		holder.AddComponent<StoreScript>();
		menu.brownFont = brownFont;
		menu.yellowFont = yellowFont;

		GameObject high = Obj("HighScoreScreen", null, 0, 0, 0);
		GameObject board = Obj("ScoreBoardText", high.transform, 0, 1, 0);
		Label("PlayerName", board.transform, -1, 0, "");
		Label("PlayerScore", board.transform, 1, 0, "");
		MakeButton("Cancel", high.transform, -1.8f, -3, "HighScore", "highScoreClickEvent", true);
		MakeButton("Challenge", high.transform, 0, -3, "HighScore", "highScoreClickEvent", true);
		// Built without text, so MakeButton leaves the focus events empty and the next two lines
		// set this button's own.
		Button gc = MakeButton("GameCenter", high.transform, 1.8f, -3, "HighScore", "highScoreClickEvent", false);
		gc.GotFocusEvent = "gotFocusEventOnGC";
		gc.LostFocusEvent = "lostFocusEventOnGC";
		menu.HighScoreScreen = Host.Prefab(high);

		GameObject option = Obj("OptionScreen", null, 0, 0, 0);
		MakeButton("Cancel", option.transform, 0, 3, "Option", "OptionsClickEvent", true);
		SoundButton(option.transform, 0, 1.8f, "Option", "OptionsClickEvent");
		MakeButton("RemoveAd", option.transform, 0, 0.6f, "Option", "OptionsClickEvent", true);
		MakeButton("Restore", option.transform, 0, -0.6f, "Option", "OptionsClickEvent", true);
		MakeButton("Help", option.transform, 0, -1.8f, "Option", "OptionsClickEvent", true);
		menu.OptionScreen = Host.Prefab(option);

		GameObject help = Obj("HelpScreen", null, 0, 0, 0);
		MakeButton("Back", help.transform, 0, -4, "Help", "OptionsClickEvent", true);
		menu.HelpScreenPref = Host.Prefab(help);
		menu.GameLockScreenprefab = LockScreen(0);
	}

	static void InGame()
	{
		Fonts();
		GameObject cam = MakeCamera();
		Obj("IxlaVelShare", null, 0, 0, 0).AddComponent<SocialShare>();
		GameObject holder = Obj("ScriptHolder", null, 0, 0, 0);
		MainClass main = holder.AddComponent<MainClass>();
		SwipeDetector swipe = holder.AddComponent<SwipeDetector>();
		GridManager grid = holder.AddComponent<GridManager>();
		FliesMangaer flies = holder.AddComponent<FliesMangaer>();
		FrogManager frogs = holder.AddComponent<FrogManager>();
		InGameUIHandler ui = holder.AddComponent<InGameUIHandler>();
		holder.AddComponent<StoreScript>();
		swipe.camObj = cam;
		XMLParsingClass xml = Obj("XMLParsing", null, 0, 0, 0).AddComponent<XMLParsingClass>();
		xml.name = Colours;
		xml.fPos = new Vector3[4];

		grid.GridList = new List<GameObject>();
		grid.FrogList = new List<GameObject>();
		// Makes Cell0 to Cell3 at (CellX[i], -3) and copies each position into fPos, so both lists
		// index cells the same way.
		for (int i = 0; i < 4; i++)
		{
			grid.GridList.Add(Obj("Cell" + i, null, CellX[i], CellY, 0));
			xml.fPos[i] = grid.GridList[i].transform.position;
		}
		grid.nFrogPrefList = new List<GameObject>();
		grid.kFrogPrefList = new List<GameObject>();
		GameObject points = Obj("FlyPoints", null, 0, 0, 0);
		Label("PointText", points.transform, 0, 0, "");
		Host.Prefab(points);
		// Frog prefabs are indexed by colour: nFrogPrefList[2] and kFrogPrefList[2] are both Red.
		for (int i = 0; i < 4; i++) grid.nFrogPrefList.Add(Frog("NormFrog", i, points));
		for (int i = 0; i < 4; i++) grid.kFrogPrefList.Add(Frog("KingFrog", i, points));
		GameObject kTuts = Obj("KingFrogTutorial1", null, 0, 0, -3);
		GameObject handParent = Obj("HandParent", kTuts.transform, 0, 0, 0);
		Obj("Circle", handParent.transform, 0, 0, 0).AddComponent<Renderer>();
		Obj("RightHand", handParent.transform, 0, 0, 0).AddComponent<Renderer>();
		grid.tutorialScreen3 = Host.Prefab(kTuts);
		kTuts = Obj("KingFrogTutorial2", null, 0, 0, -3);
		Obj("Arrow", kTuts.transform, 0, 0, 0).AddComponent<Renderer>();
		Obj("RightHand", Obj("Hand", kTuts.transform, 0, 0, 0).transform, 0, 0, 0).AddComponent<Renderer>();
		grid.tutorialScreen4 = Host.Prefab(kTuts);

		flies.NormalFlyPref = Insects("NormalFly");
		flies.TimerFlyPref = Insects("TimerFly");
		flies.ArmorFlyPref = Insects("ArmorFly");
		flies.ScarierFlyPref = Insects("ScarierFly");
		flies.ArmorBreakAnim = Host.Prefab(Obj("ArmorBreak", null, 0, 0, 0));
		string[] tuts = { "TapTutorial", "SwipeTutorial", "ArmorSwipeTutorial", "ArmorTapTutorial", "TimerSwipeTutorial", "ProgressBarTutorial" };
		flies.TutorialsPref = new GameObject[tuts.Length];
		// TutorialsPref[i] is the screen named tuts[i], so the array order is the order the names
		// are listed in.
		for (int i = 0; i < tuts.Length; i++)
		{
			GameObject screen = Obj(tuts[i], null, 0, 0, -3);
			GameObject hand = Obj("Hand", screen.transform, 0, -1, 0);
			hand.AddComponent<Renderer>();
			Obj("RightHand", hand.transform, 0, 0, 0).AddComponent<Renderer>();
			flies.TutorialsPref[i] = Host.Prefab(screen);
		}

		GameObject tongue = Obj("Tongue", null, 0, 0, 0);
		// The root and its tip both carry the "tongue" tag, and only the tip has a collider: a 0.3
		// by 1 by 0.1 trigger.
		tongue.tag = "tongue";
		tongue.transform.localScale = new Vector3(1, 0.1f, 1);
		GameObject tip = Obj("TongueTip", tongue.transform, 0, 0.5f, 0);
		tip.tag = "tongue";
		Box(tip, 0.3f, 1, 0.1f).isTrigger = true;
		tip.AddComponent<Renderer>();
		tip.AddComponent<FrogTongueAnim>();
		frogs.frogTongue = Host.Prefab(tongue);
		frogs.NormFrogDieAnim = new GameObject[4];
		frogs.KingFrogDieAnim = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			frogs.NormFrogDieAnim[i] = Host.Prefab(Obj("NormFrogDie" + Colours[i], null, 0, 0, 0));
			frogs.KingFrogDieAnim[i] = Host.Prefab(Obj("KingFrogDie" + Colours[i], null, 0, 0, 0));
		}

		frogs.scoreText = Label("ScoreText", null, -2, 4.5f, "0").GetComponent<exSpriteFont>();
		GameObject lives = Obj("Lives", null, 2, 4.5f, 0);
		Label("LifeText", lives.transform, 0, 0, "");
		main.LiveParentObj = lives;
		frogs.ProgressBar = Obj("ProgressBar", null, 0, 3.9f, 0);
		frogs.ProgressBar.AddComponent<Renderer>();
		main.resumeTimer = Label("ResumeTimer", null, 0, 0, "");
		// Player.Screen skips exSpriteFont labels whose renderer is disabled, so this timer stays
		// out of the screen text until something enables it.
		main.resumeTimer.renderer.enabled = false;
		MakeButton("Pause", null, 0, 4.6f, "HUD", "PauseScreenClickEvent", false);

		GameObject over = Obj("GameOverScreen", null, 0, 0, -1);
		Label("ScoreText", Obj("ScoreText", over.transform, 0, 1.5f, 0).transform, 0, 0, "");
		MakeButton("PlayAgain", over.transform, 0, 0, "Base", "GameOverClickEvent", true);
		MakeButton("Share", over.transform, 0, -1.2f, "Base", "GameOverClickEvent", true);
		MakeButton("MainMenu", over.transform, 0, -2.4f, "Base", "GameOverClickEvent", true);
		ui.GameOverPrefab = Host.Prefab(over);
		GameObject pause = Obj("PauseScreen", null, 0, 0, -1);
		MakeButton("Resume", pause.transform, 0, 1.2f, "Base", "PauseScreenClickEvent", true);
		SoundButton(pause.transform, 0, 0, "Base", "PauseScreenClickEvent");
		MakeButton("MainMenu", pause.transform, 0, -1.2f, "Base", "PauseScreenClickEvent", true);
		ui.PausePrefab = Host.Prefab(pause);
		// The store shows at (20, 20): its buttons sit back at the screen's middle.
		GameObject store = Obj("StoreScreen", null, 0, 0, 0);
		// Button i sits at local y -17.6 - 1.2i; with the root at (20, 20), 5Lives lands at world
		// (0, 2.4) and Back at (0, -2.4).
		string[] packs = { "5Lives", "15Lives", "40Lives", "80Lives", "Back" };
		for (int i = 0; i < packs.Length; i++)
			MakeButton(packs[i], store.transform, -20, -20 + 2.4f - i * 1.2f, "Store", "StoreUIClickEvent", true);
		ui.StoreScreenPrefab = Host.Prefab(store);
		GameObject cont = Obj("ContinueScreen", null, 0, 0, -1);
		MakeButton("Yes", cont.transform, -1, 0, "Continue", "ContinueScreenEvent", true);
		MakeButton("No", cont.transform, 1, 0, "Continue", "ContinueScreenEvent", true);
		ui.ContinueScreenPrefab = Host.Prefab(cont);
		// The in-game lock screen uses offset -20 and the menu's uses 0, so its contents land near
		// the origin once its root stands at (20, 20).
		ui.GameLockScreenprefab = LockScreen(-20);
		ui.brownFont = brownFont;
		ui.yellowFont = yellowFont;
	}

	static void Fonts()
	{
		brownFont = new exBitmapFont();
		brownFont.name = "BrownFont";
		yellowFont = new exBitmapFont();
		yellowFont.name = "YellowFont";
	}

	/// <summary>
	/// The "MainCamera" tag is what Camera.main searches for; z -10 keeps the camera in front of
	/// the objects built at z 0 to -3.
	/// </summary>
	static GameObject MakeCamera()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>The lock screen; offset puts its contents back on screen where the game places it at (20, 20).</summary>
	static GameObject LockScreen(float offset)
	{
		GameObject lockScreen = Obj("GameLockScreen", null, 0, 0, 0);
		lockScreen.AddComponent<GameLockTimerClass>();
		// With offset -20 the timer text sits at local (-20, -19) and shows at world (0, 1) under
		// a root at (20, 20); GameLockTimerClass finds it as a direct child named "TimerText".
		Label("TimerText", lockScreen.transform, offset, offset + 1, "");
		// GameLockClickEvent reads the holder's name through Container.transform.parent, so this
		// holder must be named "Close".
		MakeButton("Close", lockScreen.transform, offset, offset - 1, "Lock", "GameLockClickEvent", false);
		return Host.Prefab(lockScreen);
	}

	static GameObject Frog(string kind, int colour, GameObject points)
	{
		GameObject root = Obj(kind, null, 0, 0, 0);
		root.AddComponent<AudioSource>();
		FrogAnimationController anim = root.AddComponent<FrogAnimationController>();
		GameObject body = Obj(Colours[colour], root.transform, 0, 0, 0);
		body.tag = "frog";
		Box(body, 1, 1, 0.05f);
		// The tint only colours the placeholder; the colour the game reads is the body's name,
		// which Player.Colour finds by the "frog" tag.
		body.AddComponent<Renderer>().material.color = tints[colour];
		body.AddComponent<exSpriteAnimation>();
		body.AddComponent<AudioSource>();
		anim.frogBody = body;
		anim.leftEye = Obj("LeftEye", root.transform, -0.2f, 0.3f, 0);
		anim.rightEye = Obj("RightEye", root.transform, 0.2f, 0.3f, 0);
		anim.leftEye.AddComponent<Animation>();
		anim.rightEye.AddComponent<Animation>();
		anim.leftEyeLash = EyeLash("Left", root.transform);
		anim.rightEyeLash = EyeLash("Right", root.transform);
		anim.Armor = Obj("Armor", root.transform, 0, 0, 0);
		// Only king frogs start with their armour shown.
		anim.Armor.AddComponent<Renderer>().enabled = kind == "KingFrog";
		anim.Armor.AddComponent<exSpriteAnimation>();
		anim.flyPointsPrefab = points;
		return Host.Prefab(root);
	}

	static GameObject EyeLash(string side, Transform frog)
	{
		GameObject lash = Obj(side + "EyeLash", Obj(side + "EyeLashParent", frog, 0, 0.3f, 0).transform, 0, 0, 0);
		lash.AddComponent<Renderer>();
		lash.AddComponent<exSpriteAnimation>();
		return lash;
	}

	/// <summary>One insect prefab a colour, in the order Blue, Green, Red, Yellow.</summary>
	static GameObject[] Insects(string kind)
	{
		GameObject[] list = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject root = Obj(kind, null, 0, 0, 0);
			root.AddComponent<AudioSource>();
			root.AddComponent<FlyMovements>();
			GameObject body = Obj(Colours[i], root.transform, 0, 0, 0);
			// Tagged "fly" and named after its colour, so Player.Colour can report an insect's
			// colour from its body.
			body.tag = "fly";
			Box(body, 0.6f, 0.6f, 1);
			body.AddComponent<Renderer>().material.color = tints[i];
			FlyAnimClass wings = root.AddComponent<FlyAnimClass>();
			wings.FlyLWing = Obj("LeftWing", body.transform, -0.2f, 0.1f, 0);
			wings.flyRWing = Obj("RightWing", body.transform, 0.2f, 0.1f, 0);
			// Only timer insects get a Timer child, whose TimerText label starts at "5".
			if (kind == "TimerFly") Label("TimerText", Obj("Timer", root.transform, 0, 0.5f, 0).transform, 0, 0, "5");
			if (kind == "ArmorFly") Obj("FlyArmor", root.transform, 0, 0, 0).AddComponent<Renderer>();
			list[i] = Host.Prefab(root);
		}
		return list;
	}

	/// <summary>A button: a parent named as the scripts read it, holding a child with Button and a collider, and a "Text" label.</summary>
	static Button MakeButton(string name, Transform parent, float x, float y, string layer, string clickEvent, bool text)
	{
		GameObject holder = Obj(name, parent, x, y, 0);
		// Created first, so it is child 0; Player.ScreenPoint falls back to GetChild(0).collider
		// when the named holder has none, and taps the middle of this box.
		GameObject child = Obj("Button", holder.transform, 0, 0, 0);
		// _Button projects this collider's bounds to the screen for its hit test, so the 2 by 0.8
		// size sets the button's touch area.
		Box(child, 2, 0.8f, 0.1f);
		child.AddComponent<Renderer>();
		Button button = child.AddComponent<Button>();
		button.Layer = layer;
		button.ClickEvent = clickEvent;
		if (text)
		{
			button.GotFocusEvent = "gotFocusEvent";
			button.LostFocusEvent = "lostFocusEvent";
			// The label is named after the holder and made after the Button child, so it never
			// displaces the child at index 0.
			Label("Text", holder.transform, 0, 0, name).GetComponent<exSpriteFont>().fontInfo = brownFont;
		}
		return button;
	}

	static void SoundButton(Transform parent, float x, float y, string layer, string clickEvent)
	{
		// MakeButton returns the component on the child; its parent is the "Sound" holder that the
		// two state objects join as later siblings.
		Transform sound = MakeButton("Sound", parent, x, y, layer, clickEvent, false).transform.parent;
		Obj("SoundOn", sound, 0, 0, 0).AddComponent<Renderer>();
		Obj("SoundOff", sound, 0, 0, 0).AddComponent<Renderer>();
	}

	static GameObject Label(string name, Transform parent, float x, float y, string text)
	{
		GameObject label = Obj(name, parent, x, y, 0);
		label.AddComponent<Renderer>();
		label.AddComponent<exSpriteFont>().text = text;
		return label;
	}

	static BoxCollider Box(GameObject go, float w, float h, float d)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(w, h, d);
		return box;
	}

	static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		// Setting the parent first matters: assigning a parent keeps the world position, so
		// localPosition set afterwards makes (x, y, z) relative to the parent, or world
		// coordinates when parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
}
