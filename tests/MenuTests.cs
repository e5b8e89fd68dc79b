/*
 * Tests the menu scene, its screens and the restart lock through the shared GameTest harness. Each
 * test loads a scene with Host, drives it with taps, presses and frame steps, and checks layers,
 * found objects, prefs and what the plugin classes recorded. A local GameWebService made by Web
 * answers the friends-help requests, and its address is written into MainMenu.URL. The lock state
 * is written straight into prefs by SetLock before the tap that reads it, so in each lock test the
 * prefs are set first and the tap comes after.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;
using Etc = EtceteraAndroid;
using Share = IxlaVel.Gaming.Engine._SocialShare;

public class MenuTests : GameTest
{
	/// <summary>
	/// The address Dispose writes back into MainMenu.URL, so a test that pointed it at a local
	/// service leaves no trace for the next test.
	/// </summary>
	const string Url = "http://gameservice.example/api/client.php?";
	/// <summary>
	/// Null unless the test called Web; Dispose stops the service only when one was made.
	/// </summary>
	GameWebService web;
	/// <summary>
	/// Captured when the test object is built, because StoreScriptStart changes CurrentCulture;
	/// Dispose restores it.
	/// </summary>
	CultureInfo culture = CultureInfo.CurrentCulture;

	/// <summary>
	/// The service and statics are restored before base.Dispose asserts that no script threw, so a
	/// failing error check still leaves URL and culture reset.
	/// </summary>
	public override void Dispose()
	{
		if (web != null) web.Dispose();
		MainMenu.URL = Url;
		CultureInfo.CurrentCulture = culture;
		base.Dispose();
	}

	/// <summary>
	/// Seconds since local midnight, the same form SetLock writes to GLockTimer: at 13:05:20 it is
	/// (13*60+5)*60+20 = 47120.
	/// </summary>
	static float Now { get { DateTime n = DateTime.Now; return (n.Hour * 60 + n.Minute) * 60 + n.Second; } }

	/// <summary>The restart lock as the fifth game over leaves it: since seconds ago, day days off today.</summary>
	static void SetLock(int restarts, int day = 0, float since = 0)
	{
		// Five restarts is the count that locks; the theory's case with 4 expects no lock.
		PlayerPrefs.SetInt("RestartCount", restarts);
		// Only the two-digit day of the month is stored, so day = 1 writes tomorrow's day number,
		// which the theory expects to leave the game unlocked.
		PlayerPrefs.SetString("GLockDate", DateTime.Now.AddDays(day).ToString("dd"));
		// The lock start is placed since seconds in the past. With since = 60 the lock screen
		// shows 23 or 24 minutes left, and 1500 seconds back clears it, so the lock lasts 25
		// minutes and the theory's 1501 is just past it.
		PlayerPrefs.SetFloat("GLockTimer", Now - since);
	}

	/// <summary>The web service holding n accepted requests for "fb", the player's fbId; down: stopped.</summary>
	void Web(int n, bool up = true)
	{
		// Started before requests are added, then MainMenu.URL and fbId are set so the game asks
		// this service for player "fb".
		web = new GameWebService();
		web.Start();
		web.AddAcceptedRequests("fb", n);
		MainMenu.URL = web.Url;
		PlayerPrefs.SetString("fbId", "fb");
		// "down" stops the service after setup, so fbId and URL stay set but the request fails;
		// the theory expects the lock to hold then.
		if (!up) web.Stop();
	}

	/// <summary>The game with no lives: a wrong-colour insect kills the only frog; the store (or lock) follows.</summary>
	static void Die()
	{
		// No lives, so the game over leads to the store (or the lock) rather than the continue
		// screen.
		PlayerPrefs.SetInt("LivesCount", 0);
		StartGame();
		NoSpawns();
		int cell = Grid.getCurrFrogIndex(Grid.FrogList[0]);
		// The insect's colour index is the frog's plus one, mod 4, so it never matches. For
		// example, frog index 3 gives insect 0. Wait(4) lets it reach the frog and the game over
		// run.
		Drop(Holder.GetComponent<FliesMangaer>().NormalFlyPref, (Array.IndexOf(Scenes.Colours, FrogColour(cell)) + 1) % 4, cell, -1);
		Wait(4);
	}

	/// <summary>The game over screen through the store's Back.</summary>
	static void ShowGameOverScreen()
	{
		// Reset so this game over is not the fifth and shows the store, not the lock; Back then
		// brings the game over screen.
		PlayerPrefs.SetInt("RestartCount", 0);
		Die();
		Assert.Equal("Store", Layer);
		Tap("Back");
		Assert.NotNull(GameObject.Find("GameOverScreen(Clone)"));
	}

	static bool Locked { get { return GameObject.Find("GameLockScreen(Clone)") != null; } }
	/// <summary>
	/// Reads the font of the button's "Text" child; ButtonFocus uses it to see the brown and yellow
	/// states.
	/// </summary>
	static string Font(string button) { return GameObject.Find(button).transform.FindChild("Text").GetComponent<exSpriteFont>().fontInfo.name; }
	/// <summary>
	/// The reachability that Challenge, RemoveAd and the country lookup check before acting.
	/// </summary>
	static void Online() { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

	[Fact]
	public void MenuStart()
	{
		Host.Load("Splash");
		// Splash loads Menu in its first frame; a second frame is needed before the menu music on
		// the second AudioSource is checked.
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Host.Frame();
		AudioSource track = GameObject.Find("SoundManager").GetComponents<AudioSource>()[1];
		Assert.True(track.isPlaying && track.loop);
		Assert.Equal("Track0", track.clip.name);
		Assert.True(AdMobAndroid.IsBannerShowing);
		Assert.Equal("Base", Layer);
		// RemoveAdds bought: no banner; a locked player with an fbId: the service is asked.
		AdMobAndroid.Reset();
		PlayerPrefs.SetString("RemoveAdds", "Purchased");
		SetLock(5);
		Web(0);
		StartMenu();
		Assert.False(AdMobAndroid.IsBannerShowing);
		Assert.Contains(web.Requests, r => r.Contains("method=GetTotalAcceptRequest&FacebookID=fb"));
	}

	[Fact]
	public void Play()
	{
		StartMenu();
		Tap("PlayGame");
		// Play logs the play-count event first and opens the loading dialog before the scene
		// changes.
		Assert.Equal("Total Play Count", FlurryAndroid.Events[0].Name);
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal("Loading......", Etc.ProgressDialogMessage);
		// Locked with 2 friends' help: the lock screen; the third friend clears it.
		SetLock(5);
		Web(2);
		StartMenu();
		Tap("PlayGame");
		Host.Frame();
		// Two accepted requests are not enough: the lock screen shows, the level stays Menu and no
		// alert appears.
		Assert.True(Locked);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Null(Etc.AlertMessage);
		// A third request makes the next Play succeed: the alert names three friends, the service
		// count and RestartCount both drop to 0.
		web.AddAcceptedRequests("fb", 1);
		Tap("Close");
		Tap("PlayGame");
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.Equal("3 Friends Helped you!", Etc.AlertMessage);
		Assert.Equal(0, web.AcceptedRequests("fb"));
		Assert.Equal(0, PlayerPrefs.GetInt("RestartCount"));
	}

	[Fact]
	public void ShareFromMenu()
	{
		StartMenu();
		Tap("Share");
		Assert.Contains("Join the frog army", Share.LastMessage);
		Assert.Equal("http://share.example/app", Share.LastUrl);
		Assert.Equal(1, Share.ShareCount);
	}

	[Fact]
	public void HighScores()
	{
		// Scores come back highest first, joined by newlines: 50 then 30.
		HighScoreManager.saveHighScore(30, "Me", "FrogVsFly");
		HighScoreManager.saveHighScore(50, "Ann", "FrogVsFly");
		StartMenu();
		Tap("HighScore");
		Wait(0.5f);
		Assert.Equal("HighScore", Layer);
		Assert.Equal("Ann\nMe", Text("PlayerName"));
		Assert.Equal("50\n30", Text("PlayerScore"));
		// Offline, Challenge alerts and sends no email; online, the email body carries the top
		// score.
		Tap("Challenge");
		Assert.Equal("Please check your Internet Connection...!!!", Etc.AlertMessage);
		Assert.Null(Etc.EmailBody);
		Online();
		Tap("Challenge");
		Assert.Contains("scored (50)", Etc.EmailBody);
		Tap("GameCenter");
		// GameCenter shows leaderboard 16332, the same id GameOver posts scores to.
		Assert.Equal(new[] { 16332 }, SwarmLeaderboard.Shown);
		// With prefs cleared there is no saved score, so Challenge asks for one.
		PlayerPrefs.DeleteAll();
		Tap("Challenge");
		Assert.Equal("Please make some score in the game.", Etc.AlertMessage);
		Tap("Cancel");
		Wait(0.5f);
		Assert.Equal("Base", Layer);
		Assert.Null(GameObject.Find("HighScoreScreen"));
	}

	[Fact]
	public void Settings()
	{
		StartMenu();
		Tap("Settings");
		Wait(0.5f);
		Assert.Equal("Option", Layer);
		Assert.NotNull(GameObject.Find("SoundOn"));
		Assert.Null(GameObject.Find("SoundOff"));
		// Sound flips IsGameSound, swaps the SoundOn/SoundOff objects and stops the music track; a
		// second tap turns it back.
		Tap("Sound");
		Assert.False(SoundManager.IsGameSound);
		Assert.NotNull(GameObject.Find("SoundOff"));
		Assert.False(GameObject.Find("SoundManager").GetComponents<AudioSource>()[1].isPlaying);
		Tap("Sound");
		Assert.True(SoundManager.IsGameSound && GameObject.Find("SoundOn") != null);
		// Offline, RemoveAd alerts "Sorry" and makes no purchase call.
		Tap("RemoveAd");
		Assert.Equal("Sorry", Etc.AlertTitle);
		Assert.Empty(GoogleIAB.Calls.FindAll(c => c.StartsWith("purchase")));
		Online();
		// Online with the store failing by default: a failed alert, the progress dialog closed,
		// the banner still showing.
		Tap("RemoveAd");
		Assert.Equal("Purchase Failed", Etc.AlertTitle);
		Assert.False(Etc.IsProgressDialogShowing);
		Assert.Equal("removeads.frogflies", GoogleIAB.LastPurchase);
		Assert.True(AdMobAndroid.IsBannerShowing);
		// With the next purchase set to succeed, the banner is hidden and RemoveAdds is saved as
		// "Purchased".
		GoogleIAB.SucceedNextPurchase();
		Tap("RemoveAd");
		Assert.Equal("Purchase Sucessful", Etc.AlertTitle);
		Assert.False(AdMobAndroid.IsBannerShowing);
		Assert.Equal("Purchased", PlayerPrefs.GetString("RemoveAdds"));
		// Once bought, RemoveAd and Restore only alert, since the pref is already set.
		Tap("RemoveAd");
		Assert.Equal("Already Purchased.", Etc.AlertMessage);
		Tap("Restore");
		Assert.Equal("Nothing to Restore!.", Etc.AlertMessage);
		// A new install: the store still knows it was bought.
		PlayerPrefs.DeleteKey("RemoveAdds");
		StartMenu();
		Tap("Settings");
		Wait(0.5f);
		Tap("Restore");
		Assert.Equal("Restore Sucessful", Etc.AlertTitle);
		Assert.False(AdMobAndroid.IsBannerShowing);
		Assert.True(PlayerPrefs.HasKey("RemoveAdds"));
		Tap("Cancel");
		Wait(0.5f);
		Assert.Equal("Base", Layer);
	}

	[Fact]
	public void Help()
	{
		StartMenu();
		Tap("Help");
		Assert.Equal("Help", Layer);
		// PlayGame under the help screen does not load the game.
		Tap("PlayGame");
		Assert.Equal("Menu", Application.loadedLevelName);
		Tap("Back");
		Assert.Equal("Base", Layer);
		// One more frame before the help screen's clone is gone, as destroyed objects remain until
		// the frame ends.
		Host.Frame();
		Assert.Null(GameObject.Find("HelpScreen(Clone)"));
		Tap("Settings");
		Wait(0.5f);
		// The Help button inside OptionScreen is reached through that screen's child and clicked
		// at its screen point.
		Click(Camera.main.WorldToScreenPoint(GameObject.Find("OptionScreen").transform.FindChild("Help").position));
		Assert.Equal("Help", Layer);
		Assert.Null(GameObject.Find("OptionScreen"));
		// The visit event is the first one logged in this test.
		Assert.Equal("How To Play Visits", FlurryAndroid.Events[0].Name);
		Tap("Back");
		Assert.Equal("Base", Layer);
	}

	[Fact]
	public void ButtonFocus()
	{
		StartMenu();
		Assert.Equal("BrownFont", Font("Share"));
		Vector3 at = Player.ScreenPoint("Share");
		// Pressing turns the label yellow; releasing 200 pixels away from the button turns it
		// brown again and fires no share.
		Host.Press(at);
		Host.Frame();
		Assert.Equal("YellowFont", Font("Share"));
		Host.Release(new Vector2(at.x, at.y + 200));
		Host.Frame();
		Assert.Equal("BrownFont", Font("Share"));
		Assert.Null(Share.LastMessage);
		Tap("HighScore");
		Wait(0.5f);
		Transform gc = GameObject.Find("GameCenter").transform;
		at = Player.ScreenPoint("GameCenter");
		// Held, GameCenter grows to 1.1 scale within 0.3 seconds; released, it goes back to 1.
		Host.Press(at);
		Wait(0.3f);
		Assert.Equal(1.1f, gc.localScale.x, 3);
		Host.Release(at);
		Wait(0.3f);
		Assert.Equal(1f, gc.localScale.x, 3);
	}

	[Fact]
	public void GameOverScreen()
	{
		// The fifth game over with no lives locks at once; 3 friends' help at PlayAgain clears it.
		SetLock(4);
		Web(3);
		Die();
		Assert.True(Locked);
		Tap("Close");
		Assert.Equal("Base", Layer);
		Assert.Equal("0", GameObject.Find("GameOverScreen(Clone)").transform.FindChild("ScoreText").FindChild("ScoreText").GetComponent<exSpriteFont>().text);
		Tap("Share");
		Assert.StartsWith("Hey I just scored (0)", Share.LastMessage);
		// Sharing from the game over screen uses a different link from the menu's share.
		Assert.Equal("http://app-link.example/share", Share.LastUrl);
		// PlayAgain with three accepted requests clears the lock: HUD layer, the three-friends
		// alert, the service count back to 0.
		Tap("PlayAgain");
		Host.Frame();
		Assert.Equal("HUD", Layer);
		Assert.Null(GameObject.Find("GameOverScreen(Clone)"));
		Assert.Equal("3 Friends Helped you!", Etc.AlertMessage);
		Assert.Equal(0, web.AcceptedRequests("fb"));
		Assert.Contains(FlurryAndroid.Events, e => e.Name == "Total Play Count");
		ShowGameOverScreen();
		// MainMenu from the game over screen loads Menu and sets timeScale back to 1.
		Tap("MainMenu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LockScreen()
	{
		// A lock started 60 seconds ago shows 24:00 or a second less, hence 23 or 24 as the
		// minutes.
		SetLock(5, 0, 60);
		StartMenu();
		Tap("PlayGame");
		Host.Frame();
		Assert.Equal("Lock", Layer);
		Assert.Matches("^2[34]:[0-5][0-9]$", Text("TimerText"));
		// PlayGame behind the lock screen does nothing; Close returns to Base.
		Tap("PlayGame");
		Assert.Equal("Lock", Layer);
		Tap("Close");
		Assert.Equal("Base", Layer);
		Assert.False(Locked);
		// The 25 minutes run out while it shows.
		Tap("PlayGame");
		Host.Frame();
		Assert.True(Locked);
		// Moving the start 1500 seconds back ends the lock on the next frame without a tap.
		PlayerPrefs.SetFloat("GLockTimer", Now - 1500);
		Host.Frame();
		Assert.False(Locked);
		Assert.Equal("Base", Layer);
		// In the game: it hides the game over screen and brings it back.
		ShowGameOverScreen();
		// Written after ShowGameOverScreen, which resets RestartCount to 0.
		SetLock(5);
		Tap("PlayAgain");
		Host.Frame();
		Assert.True(Locked);
		Assert.Null(GameObject.Find("GameOverScreen(Clone)"));
		Tap("Close");
		// Closing the lock in the game brings the hidden game over screen back.
		Assert.NotNull(GameObject.Find("GameOverScreen(Clone)"));
		Assert.Equal("Base", Layer);
	}

	[Fact]
	public void StoreScriptStart()
	{
		// en-US so the logged Language is EN.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// A three-letter SIM code is logged as the two-letter "IN".
		IxlaVel.Gaming.Plugins.DeviceDetailAndroid.SimCountryCode = "IND";
		StartMenu();
		Assert.Contains("init(YOUR_GOOGLE_PLAY_PUBLIC_KEY)", GoogleIAB.Calls);
		Assert.Equal("YOUR_SWARM_APP_KEY", Swarm.AppKey);
		Assert.Equal("YOUR_FLURRY_API_KEY", FlurryAndroid.SessionKey);
		Assert.Empty(FlurryAndroid.Events);
		// The three launch events come only after 2.1 seconds.
		Wait(2.1f);
		Assert.Equal(new[] { "Game Launch count", "Downloads", "Week Days" }, FlurryAndroid.Events.ConvertAll(e => e.Name));
		Assert.Equal("IN", FlurryAndroid.Events[0].Parameters["Country"]);
		Assert.Equal("EN", FlurryAndroid.Events[0].Parameters["Language"]);
		Assert.Equal(DateTime.Now.DayOfWeek.ToString(), FlurryAndroid.Events[2].Parameters["Day"]);
		// A second launch is no download; with no country known (no SIM, no position, lookup fails) nothing is logged.
		FlurryAndroid.Reset();
		StartMenu();
		Wait(2.1f);
		Assert.Equal(2, FlurryAndroid.Events.Count);
		FlurryAndroid.Reset();
		// No SIM code and online, but the lookup fails: the test expects no events at all.
		IxlaVel.Gaming.Plugins.DeviceDetailAndroid.SimCountryCode = "";
		Online();
		StartMenu();
		Wait(2.1f);
		Assert.Empty(FlurryAndroid.Events);
	}

	[Fact]
	public void XMLParsingClass()
	{
		// Deleted first, so starting the game must write the file.
		string file = Path.Combine(Application.dataPath, "11.xml");
		File.Delete(file);
		StartGame();
		NoSpawns();
		Assert.Contains("<string>Blue</string>", File.ReadAllText(file));
		XMLParsingClass xml = GameObject.Find("XMLParsing").GetComponent<XMLParsingClass>();
		Assert.Equal(Scenes.CellX[2], xml.PlayerSelection.POS[2].x);
		File.Delete(file);
		// Clicks at these screen points: the first writes nothing, the second rewrites the file,
		// the third reads the edited file back into PlayerSelection.
		Click(new Vector2(250, 550));
		Assert.False(File.Exists(file));
		Click(new Vector2(250, 700));
		Assert.Contains("<FrogName>", File.ReadAllText(file));
		File.WriteAllText(file, File.ReadAllText(file).Replace("Blue", "Pink"));
		Click(new Vector2(450, 700));
		Assert.Equal("Pink", xml.PlayerSelection.FrogName[0]);
	}

	/// <summary>
	/// Press and release land in separate frames, each followed by a step so the scripts see it.
	/// </summary>
	static void Click(Vector2 at)
	{
		Host.Press(at);
		Host.Frame();
		Host.Release(at);
		Host.Frame();
	}

	[Fact]
	public void ProgressBar()
	{
		Host.Load("Splash");
		Material bar = GameObject.Find("Quad").renderer.material;
		// Before the first frame the bar's shader value is 0; one frame raises it to 0.1.
		Assert.Equal(0f, bar.GetFloat("_Progress"));
		Host.Frame();
		Assert.Equal(0.1f, bar.GetFloat("_Progress"), 4);
	}

	[Fact]
	public void BufferManager()
	{
		StartMenu();
		Button play = GameObject.Find("PlayGame").transform.GetChild(0).GetComponent<Button>();
		// The 10-unit touch buffer widens the button's hit area: 105 pixels right of its centre
		// still loads the game, 115 does not.
		Assert.Equal(10f, play.TouchBuffer.width);
		Vector3 at = Player.ScreenPoint("PlayGame");
		Click(new Vector2(at.x + 115, at.y));
		Assert.Equal("Menu", Application.loadedLevelName);
		Click(new Vector2(at.x + 105, at.y));
		Assert.Equal("InGame", Application.loadedLevelName);
	}

	/// <summary>The lock at the menu's Play and at PlayAgain; help: accepted requests, "down" service, "nofb" no fbId.</summary>
	[Theory]
	[InlineData(false, 5, 1, 0f, "", false)]
	[InlineData(true, 5, 1, 0f, "", false)]
	[InlineData(false, 5, 0, 1501f, "", false)]
	[InlineData(true, 5, 0, 1501f, "", false)]
	[InlineData(false, 4, 0, 0f, "", false)]
	[InlineData(false, 5, 0, 0f, "2", true)]
	[InlineData(true, 5, 0, 0f, "2", true)]
	[InlineData(false, 5, 0, 0f, "3down", true)]
	[InlineData(true, 5, 0, 0f, "3down", true)]
	[InlineData(false, 5, 0, 0f, "3nofb", true)]
	[InlineData(true, 5, 0, 0f, "3nofb", true)]
	public void RestartLockAndFriendHelp(bool inGame, int restarts, int day, float since, string help, bool locked)
	{
		// The help string's first character is the accepted count and its ending the variant:
		// "3down" gives Web(3, false).
		if (help != "") Web(help[0] - '0', !help.EndsWith("down"));
		// Deleted after Web set it, so the service is up but the player has no fbId.
		if (help.EndsWith("nofb")) PlayerPrefs.DeleteKey("fbId");
		// Skips the first tutorial so a game started from the menu reaches the HUD layer.
		PlayerPrefs.SetInt("Tuts_1", 1);
		if (inGame) ShowGameOverScreen(); else StartMenu();
		// Written after the screens are reached, because ShowGameOverScreen resets RestartCount.
		SetLock(restarts, day, since);
		Tap(inGame ? "PlayAgain" : "PlayGame");
		Host.Frame();
		Assert.Equal(locked, Locked);
		Assert.Equal(locked ? "Lock" : "HUD", Layer);
		// The count is kept when locked or under 5, else reset: restarts 5 with day 1 gives 0,
		// restarts 4 gives 4.
		Assert.Equal(locked || restarts < 5 ? restarts : 0, PlayerPrefs.GetInt("RestartCount"));
		Assert.Null(Etc.AlertMessage);
	}
}
