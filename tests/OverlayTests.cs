/*
 * Tests the game scene's overlays: pause, continue, store, game over, tutorials and sound. Each
 * test starts a game through the shared harness with one frog and random spawns stopped. Eat and
 * Kill drop an insect on the frog's cell, of its colour or of the next, then wait for the catch or
 * the hit. EndGame writes lives and restarts into prefs before the scene loads, since the game
 * over branch reads them. CountDown is the shared check of the resume countdown after Resume, Yes
 * or a purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OverlayTests : GameTest
{
	/// <summary>
	/// Both helpers read FrogList[0], so they assume a single frog.
	/// </summary>
	static int Cell { get { return Grid.getCurrFrogIndex(Grid.FrogList[0]); } }
	static int Col { get { return Array.IndexOf(Scenes.Colours, FrogColour(Cell)); } }
	static GameObject[] Normal { get { return Holder.GetComponent<FliesMangaer>().NormalFlyPref; } }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static AudioSource[] Sounds { get { return Find("SoundManager").GetComponents<AudioSource>(); } }

	/// <summary>The only frog eats an insect of its colour.</summary>
	static void Eat() { Drop(Normal, Col, Cell, 0); Swipe("Cell" + Cell, "up"); Wait(1); }
	/// <summary>An insect of another colour reaches the only frog: game over.</summary>
	static void Kill() { Drop(Normal, (Col + 1) % 4, Cell, 0); Wait(2.5f); }

	/// <summary>
	/// With score false no point is made, the case GameOver_Branches expects to save nothing.
	/// </summary>
	static void EndGame(int lives, int restarts, bool score)
	{
		PlayerPrefs.SetInt("LivesCount", lives);
		PlayerPrefs.SetInt("RestartCount", restarts);
		StartGame();
		NoSpawns();
		if (score) Eat();
		Kill();
	}

	/// <summary>Checks the resume countdown from the frame after the button: 3, 2, 1, then play.</summary>
	static void CountDown()
	{
		// Each number is checked on the frame after the button or the last wait. Wait(1 -
		// FrameTime) plus that next frame is one second, e.g. 0.98 + 0.02.
		foreach (string n in new[] { "3", "2", "1" })
		{
			Host.Frame();
			Assert.Equal(n, Text("ResumeTimer"));
			Assert.Equal(0, Time.timeScale);
			Wait(1 - Host.FrameTime);
		}
		// A little past the third second the timer hides and time runs again.
		Wait(0.1f);
		Assert.False(Find("ResumeTimer").renderer.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("HUD", Layer);
	}

	[Fact]
	public void Pause()
	{
		StartGame();
		NoSpawns();
		int cell = Cell;
		string colour = FrogColour(cell);
		// Dropped on the next cell at height 4, so it cannot reach the frog; its height shows
		// whether time is running.
		FlyMovements fly = Drop(Normal, Col, (cell + 1) % 4, 4);
		Wait(0.2f);
		Tap("Pause");
		Assert.NotNull(Find("PauseScreen(Clone)"));
		Assert.Equal("Base", Layer);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Sounds[1].isPlaying);
		float y = fly.transform.position.y;
		// Tapping the frog while paused does not change its colour.
		Tap("Cell" + cell);
		Wait(1);
		Assert.Equal(y, fly.transform.position.y);
		Assert.Equal(colour, FrogColour(cell));

		Tap("Sound");
		Assert.False(SoundManager.IsGameSound);
		Assert.NotNull(Find("SoundOff"));
		Assert.Null(Find("SoundOn"));
		// Sound off mutes every AudioSource in the scene, not only the two on SoundManager.
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => Assert.True(a.mute));
		Tap("Sound");
		Assert.True(SoundManager.IsGameSound);
		Assert.NotNull(Find("SoundOn"));
		Assert.All(Sounds, a => Assert.False(a.mute));

		Tap("Resume");
		Assert.Null(Find("PauseScreen(Clone)"));
		CountDown();
		Assert.True(Sounds[1].isPlaying);
		Wait(0.5f);
		// After the countdown the insect falls more than 0.4 in half a second.
		Assert.True(fly.transform.position.y < y - 0.4f);

		Tap("Pause");
		Tap("MainMenu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOver()
	{
		EndGame(3, 0, true);
		Assert.Equal("Sound4", Sounds[0].clip.name);
		Assert.Equal(0, Time.timeScale);
		// The score is posted once to leaderboard 16332.
		Assert.Equal(new KeyValuePair<int, float>(16332, 1), Assert.Single(SwarmLeaderboard.Scores));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayerFrogVsFly"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayerFrogVsFlyScore0"));
		Assert.Equal(1, PlayerPrefs.GetInt("RestartCount"));
		Assert.NotNull(Find("ContinueScreen(Clone)"));
		Assert.Equal("Continue", Layer);
		// After 1.3 seconds neither SoundManager source is playing.
		Wait(1.3f);
		Assert.False(Sounds[0].isPlaying || Sounds[1].isPlaying);
	}

	/// <summary>No points: nothing saved. Lives left: continue (even at the fifth restart, which starts the lock time); none: store under 5 restarts, else the lock.</summary>
	[Theory]
	[InlineData(2, 4, "ContinueScreen(Clone)", "Continue")]
	[InlineData(0, 0, "StoreScreen(Clone)", "Store")]
	[InlineData(0, 4, "GameLockScreen(Clone)", "Lock")]
	public void GameOver_Branches(int lives, int restarts, string screen, string layer)
	{
		EndGame(lives, restarts, false);
		Assert.NotNull(Find(screen));
		Assert.Equal(layer, Layer);
		// Every game over adds one restart; GLockDate is written from the fifth on (restarts 4
		// becomes 5).
		Assert.Equal(restarts + 1, PlayerPrefs.GetInt("RestartCount"));
		Assert.Equal(restarts >= 4, PlayerPrefs.HasKey("GLockDate"));
		Assert.Equal(0, Assert.Single(SwarmLeaderboard.Scores).Value);
		Assert.False(PlayerPrefs.HasKey("TotalPlayerFrogVsFly"));
	}

	[Fact]
	public void Continue()
	{
		EndGame(2, 0, true);
		Tap("Pause");
		// Pause is ignored while the continue screen shows.
		Assert.Null(Find("PauseScreen(Clone)"));
		Tap("Yes");
		Assert.Null(Find("ContinueScreen(Clone)"));
		CountDown();
		// Yes spends a life, 2 to 1, and resets RestartCount; the kept point plus one catch makes
		// 2.
		Assert.Equal(1, PlayerPrefs.GetInt("LivesCount"));
		Assert.Equal("1", Text("LifeText"));
		Assert.True(Grid.FrogList[0].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("RestartCount"));
		Eat();
		Assert.Equal("2", Text("ScoreText"));

		Kill();
		// No skips the continue and shows game over with the score kept.
		Tap("No");
		Assert.Null(Find("ContinueScreen(Clone)"));
		Assert.Equal("2", Find("GameOverScreen(Clone)").transform.FindChild("ScoreText").FindChild("ScoreText").GetComponent<exSpriteFont>().text);
		Assert.Equal("Base", Layer);
	}

	[Fact]
	public void Store()
	{
		EndGame(0, 0, false);
		// Offline: "Sorry" and no purchase; the alert is dismissed before going online.
		Tap("5Lives");
		Assert.Equal("Sorry", EtceteraAndroid.AlertTitle);
		Assert.Null(GoogleIAB.LastPurchase);
		EtceteraAndroid.PressAlertButton();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GoogleIAB.SucceedNextPurchase();
		Tap("5Lives");
		Assert.Equal("5lives.frogflies", GoogleIAB.LastPurchase);
		Assert.Equal("Purchase Sucessfully", EtceteraAndroid.AlertTitle);
		// Five lives bought, then one spent to continue, leaving 4.
		Assert.Equal(5, MainClass.TotalLives);
		EtceteraAndroid.PressAlertButton();
		Host.Frame();
		Assert.Null(Find("StoreScreen(Clone)"));
		CountDown();
		Assert.Equal(4, PlayerPrefs.GetInt("LivesCount"));
		Assert.Equal("4", Text("LifeText"));
		Eat();
		Assert.Equal("1", Text("ScoreText"));
	}

	/// <summary>Unpaid: "Purchase Failed", no lives; paid: the pack's lives. Back then shows game over.</summary>
	[Theory]
	[InlineData("15Lives", false, 0)]
	[InlineData("40Lives", true, 40)]
	[InlineData("80Lives", true, 80)]
	public void Store_PacksAndBack(string pack, bool paid, int lives)
	{
		EndGame(0, 0, false);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		if (paid) GoogleIAB.SucceedNextPurchase();
		Tap(pack);
		// The product id is the lowercased button name plus ".frogflies".
		Assert.Equal(pack.ToLower() + ".frogflies", GoogleIAB.LastPurchase);
		Assert.Equal(paid ? "Purchase Sucessfully" : "Purchase Failed", EtceteraAndroid.AlertTitle);
		Assert.False(EtceteraAndroid.IsProgressDialogShowing);
		Assert.Equal(lives, MainClass.TotalLives);
		Tap("Back");
		Assert.Null(Find("StoreScreen(Clone)"));
		Assert.NotNull(Find("GameOverScreen(Clone)"));
		Assert.Equal("Base", Layer);
	}

	static void Until(string name)
	{
		// Steps at most 600 frames for the object, then expects time stopped, as a tutorial screen
		// pauses the game.
		for (int i = 0; i < 600 && Find(name) == null; i++) Host.Frame();
		Assert.NotNull(Find(name));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Tutorial()
	{
		StartGame(true);
		Until("TapTutorial(Clone)");
		// Swiping up at the tap tutorial does not advance it; the same screen comes back.
		Swipe("Cell0", "up");
		Wait(1);
		Until("TapTutorial(Clone)");
		Tap("Cell0");
		Until("SwipeTutorial(Clone)");
		Assert.True(PlayerPrefs.HasKey("Tuts_1"));
		Tap("Cell0");
		// One tap takes the first run's frog from blue to green.
		Assert.Equal("Green", FrogColour(0));
		Swipe("Cell0", "up");
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(PlayerPrefs.HasKey("Tuts_2"));
		Until("ArmorSwipeTutorial(Clone)");
		Swipe("Cell0", "up");
		Until("ArmorTapTutorial(Clone)");
		Assert.True(PlayerPrefs.HasKey("Tuts_3"));
		Tap("Cell0");
		Until("SwipeTutorial(Clone)");
		Swipe("Cell0", "up");
		Until("TimerSwipeTutorial(Clone)");
		Swipe("Cell0", "up");
		Until("ProgressBarTutorial(Clone)");
		Assert.True(PlayerPrefs.HasKey("Tuts_4"));
		Tap("Cell0");
		Host.Frame();
		Assert.Null(Find("ProgressBarTutorial(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("HUD", Layer);
		// The tutorial catches leave 9 points.
		Assert.Equal("9", Text("ScoreText"));
	}

	[Fact]
	public void Sound()
	{
		StartGame();
		NoSpawns();
		// Dropped on another cell and high up, so the insect stays alive while sound is toggled.
		AudioSource bug = Drop(Normal, 0, (Cell + 1) % 4, 5).audio, track = Sounds[1];
		Host.Frame();
		Assert.Equal("Track1", track.clip.name);
		Assert.True(track.isPlaying && !track.mute);
		Assert.False(Grid.FrogList[0].audio.mute || bug.mute);
		Tap("Pause");
		Assert.True(Grid.FrogList[0].audio.mute && bug.mute);
		Tap("Sound");
		Tap("Resume");
		// 3.2 seconds covers the resume countdown.
		Wait(3.2f);
		Assert.True(Grid.FrogList[0].audio.mute && bug.mute && track.mute);
		Assert.False(track.isPlaying);
		Tap("Cell" + Cell);
		Host.Frame();
		Assert.True(Grid.FrogList[0].audio.mute);
		// With sound off a tap plays no clip; with it on the tap plays Sound7.
		Assert.Null(Sounds[0].clip);

		Tap("Pause");
		Tap("Sound");
		Tap("Resume");
		Wait(3.2f);
		Assert.False(Grid.FrogList[0].audio.mute || bug.mute || track.mute);
		Assert.True(track.isPlaying);
		Tap("Cell" + Cell);
		Assert.Equal("Sound7", Sounds[0].clip.name);
		Assert.True(Sounds[0].isPlaying);
	}
}
