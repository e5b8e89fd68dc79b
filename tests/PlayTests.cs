/*
 * Tests the game rules in the InGame scene: spawning and pace, frog colours, the tongue, scoring
 * by insect kind and frog count, growth to a king, deaths and game over. Play reaches a frog count
 * by setting MainClass.CatchTotalFlies to 10 before each frame, then stops spawns and clears
 * insects so each test drops its own with Drop. Eat reads the first insect's colour, taps the frog
 * until it matches, swipes up and watches the points label. Kill drops an insect of the next
 * colour index on the frog and waits for it to land.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static FliesMangaer Flies { get { return Holder.GetComponent<FliesMangaer>(); } }
	static FrogManager Frogs { get { return Holder.GetComponent<FrogManager>(); } }
	static FlyMovements[] AllInsects() { return Object.FindObjectsOfType<FlyMovements>(); }
	static AudioSource Sound(int i) { return GameObject.Find("SoundManager").GetComponents<AudioSource>()[i]; }
	static float Progress { get { return Frogs.ProgressBar.renderer.material.GetFloat("_Progress"); } }
	static int Col(int cell) { return System.Array.IndexOf(Scenes.Colours, FrogColour(cell)); }
	/// <summary>
	/// The cell of the king, or of the first frog that is not the king; with one frog, Cell(false)
	/// is its cell.
	/// </summary>
	static int Cell(bool king) { return Grid.getCurrFrogIndex(Grid.FrogList.Find(f => (f.name == "KingFrog") == king)); }
	/// <summary>
	/// Counts objects whose name contains the part; the tests use it for dead-frog faces.
	/// </summary>
	static int Count(string part) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name.Contains(part)); }
	/// <summary>
	/// Destroy takes effect at the frame's end, so the frame step is needed before the insects are
	/// gone.
	/// </summary>
	static void Clear() { foreach (FlyMovements f in AllInsects()) Object.Destroy(f.gameObject); Host.Frame(); }

	/// <summary>The game with that many frogs (MainClass adds one a frame at 10 catches), no insects.</summary>
	static void Play(int frogs)
	{
		StartGame();
		NoSpawns();
		while (Grid.FrogList.Count < frogs) { MainClass.CatchTotalFlies = 10; Host.Frame(); }
		Clear();
	}

	/// <summary>Taps the frog to the insect's colour, swipes up; returns the points label seen.</summary>
	static string Eat(int cell)
	{
		// Reads the first insect found, so a caller leaves exactly one on screen.
		int c = System.Array.IndexOf(Scenes.Colours, Player.Colour(AllInsects()[0].gameObject, "fly"));
		while (Col(cell) != c) Tap("Cell" + cell);
		Swipe("Cell" + cell, "up");
		string label = null;
		// The label from the last of 33 frames it was seen in, or null if no points showed, as
		// when armour breaks.
		for (int i = 0; i < 33; i++)
		{
			Host.Frame();
			if (GameObject.Find("PointText") != null) label = Text("PointText");
		}
		return label;
	}

	/// <summary>An insect of another colour falls on the frog.</summary>
	static void Kill(int cell)
	{
		Drop(Flies.NormalFlyPref, (Col(cell) + 1) % 4, cell, 0);
		Wait(2.5f);
	}

	[Fact]
	public void GameStart()
	{
		// Opened before loading so the test sees the game close it.
		EtceteraAndroid.showProgressDialog("", "Loading......");
		StartGame();
		Assert.Equal(5, PlayerPrefs.GetInt("LivesCount"));
		Assert.Equal("5", Text("LifeText"));
		Assert.Equal("Track1", Sound(1).clip.name);
		Assert.True(Sound(1).isPlaying && Sound(1).loop);
		Assert.Single(Grid.FrogList);
		// GridInfo holds 1 only at the frog's cell.
		Assert.Equal(1, Grid.GridInfo.Sum());
		Assert.Equal(1, Grid.GridInfo[Cell(false)]);
		Assert.Equal(MainClass.GamePlayState.GamePlay, MainClass.gamePStateObj);
		Assert.Equal("HUD", Layer);
		Assert.True(AdMobAndroid.IsBannerShowing);
		Assert.False(EtceteraAndroid.IsProgressDialogShowing);

		// First run, ads removed, lives already saved.
		PlayerPrefs.DeleteKey("Tuts_1");
		PlayerPrefs.SetInt("LivesCount", 2);
		AdMobAndroid.Reset();
		MainMenu.isRemoveAddsPurchased = true;
		Host.Load("InGame");
		Host.Frame();
		Assert.Equal("2", Text("LifeText"));
		Assert.Equal(MainClass.GamePlayState.GameHelp, MainClass.gamePStateObj);
		Assert.Equal("Disable", Layer);
		Assert.Equal("Blue", FrogColour(0));
		Assert.False(AdMobAndroid.IsBannerShowing);
	}

	[Fact]
	public void Insects()
	{
		StartGame();
		int c = Cell(false);
		// The first spawn sits at y 5 over the frog's cell, in a colour other than the frog's.
		FlyMovements fly = Assert.Single(AllInsects());
		Assert.Equal(c, fly.gridIndex);
		Assert.Equal(new Vector2(Scenes.CellX[c], 5), (Vector2)fly.transform.position);
		Assert.NotEqual(FrogColour(c), Player.Colour(fly.gameObject, "fly"));
		Transform wing = fly.GetComponent<FlyAnimClass>().FlyLWing.transform;
		List<float> angles = new List<float>();
		// Over 30 frames the wing turns through more than five angles and at least 45 degrees,
		// while the insect falls to between 3.7 and 3.9.
		for (int i = 0; i < 30; i++) { Host.Frame(); angles.Add(wing.eulerAngles.y); }
		Assert.True(angles.Distinct().Count() > 5 && angles.Max() - angles.Min() >= 45);
		Assert.InRange(fly.transform.position.y, 3.7f, 3.9f);

		NoSpawns();
		Clear();
		// The first empty cell, so the timer insect has no frog below it.
		int lane = System.Array.IndexOf(Grid.GridInfo, 0);
		Drop(Flies.TimerFlyPref, 0, lane, 5);
		Wait(0.1f);
		// The countdown shows 5, then 4 after 1.5 seconds; after about 5 seconds the insect is
		// still there, not blue, and a second later it is gone.
		Assert.Equal("5", Text("TimerText"));
		Wait(1.4f);
		Assert.Equal("4", Text("TimerText"));
		Wait(3.6f);
		fly = Assert.Single(AllInsects());
		Assert.Equal("TimerFly", fly.name);
		Assert.NotEqual("Blue", Player.Colour(fly.gameObject, "fly"));
		Assert.Equal(lane, fly.gridIndex);
		Wait(1);
		Assert.Empty(AllInsects());
	}

	[Theory]
	[InlineData(1, 1.2f, 3, 4, "ArmorFly NormalFly TimerFly")]
	[InlineData(2, 1.2f, 3, 3, "ArmorFly NormalFly TimerFly")]
	[InlineData(3, 1.25f, 2, 3, "ArmorFly NormalFly TimerFly")]
	[InlineData(4, 1.3f, 2, 2, "ArmorFly NormalFly ScarierFly TimerFly")]
	public void Insects_PaceSpeedKindsByFrogCount(int frogs, float speed, int min, int max, string kinds)
	{
		StartGame();
		// Spawns keep running here; each new insect is recorded and destroyed at once so the next
		// comes on schedule.
		while (Grid.FrogList.Count < frogs) { MainClass.CatchTotalFlies = 10; Host.Frame(); }
		List<float> times = new List<float>();
		SortedSet<string> names = new SortedSet<string>();
		int last = -1;
		for (int i = 0; i < 3000; i++)
		{
			foreach (FlyMovements f in AllInsects())
			{
				// The first insect recorded is left out of the checks.
				if (times.Count > 0)
				{
					Assert.Equal(speed, f.speed);
					Assert.Equal(1, Grid.GridInfo[f.gridIndex]);
					Assert.NotEqual(FrogColour(f.gridIndex), Player.Colour(f.gameObject, "fly"));
					// With more than one frog the lane changes from one spawn to the next.
					Assert.True(frogs == 1 || f.gridIndex != last);
					names.Add(f.name);
				}
				last = f.gridIndex;
				times.Add(Time.time);
				Object.Destroy(f.gameObject);
			}
			Host.Frame();
		}
		// Intervals are checked from the third time on: with 4 frogs, spawns come 2 seconds apart
		// at speed 1.3.
		for (int i = 2; i < times.Count; i++) Assert.InRange(times[i] - times[i - 1], min, max + 0.05f);
		// A SortedSet, so the kinds join in alphabetical order.
		Assert.Equal(kinds, string.Join(" ", names));
	}

	[Fact]
	public void TapFrog()
	{
		Play(1);
		int c = Cell(false), start = Col(c);
		// Tapping a cell with no frog plays no sound.
		Tap("Cell" + ((c + 1) % 4));
		Assert.Null(Sound(0).clip);
		// Four taps cycle through all colours and back: starting at index 2 gives 3, 0, 1, 2.
		for (int i = 1; i <= 4; i++)
		{
			Tap("Cell" + c);
			Assert.Equal(Scenes.Colours[(start + i) % 4], FrogColour(c));
		}
		Assert.Equal("Sound7", Sound(0).clip.name);
		Assert.Single(Grid.FrogList);
		Assert.Equal(1, Grid.GridInfo.Sum());
		// FrogInfo counts frogs per colour index; after the full cycle the frog is back at its
		// start.
		Assert.Equal(1, Grid.FrogInfo[start]);
		Assert.Equal(1, Grid.FrogInfo.Sum());
	}

	[Fact]
	public void SwipeUp()
	{
		Play(1);
		int c = Cell(false);
		Swipe("Cell" + c, "up");
		float reach = 0;
		for (int i = 0; i < 15; i++)
		{
			Host.Frame();
			GameObject tongue = GameObject.Find("Tongue(Clone)");
			if (tongue != null) reach = Mathf.Max(reach, tongue.transform.localScale.y);
		}
		// The tongue peaks at 2.5 y scale and is gone within 15 frames.
		Assert.Equal(2.5f, reach, 2);
		Assert.Null(GameObject.Find("Tongue(Clone)"));

		Wait(1);
		Drop(Flies.NormalFlyPref, Col(c), c, 1);
		Assert.Equal("1", Eat(c));
		Assert.Equal("1", Text("ScoreText"));
		// One catch fills a tenth of the progress bar, so ten grow a frog, as Growth shows.
		Assert.Equal(0.1f, Progress, 3);
		Assert.Equal("Sound5", Sound(0).clip.name);
		Assert.Empty(AllInsects());
		Assert.Null(GameObject.Find("Tongue(Clone)"));

		// Swiping at an insect of the wrong colour still ends the game with the score unchanged.
		Drop(Flies.NormalFlyPref, (Col(c) + 1) % 4, c, 1);
		Swipe("Cell" + c, "up");
		Wait(1.5f);
		Assert.True(MainClass.isGameOver);
		Assert.Equal("1", Text("ScoreText"));
	}

	[Fact]
	public void InsectReachesFrog()
	{
		Play(1);
		int c = Cell(false);
		// A matching insect that reaches the frog without a swipe still scores 1.
		Drop(Flies.NormalFlyPref, Col(c), c, 0);
		Wait(2);
		Assert.Equal(1, MainClass.TotalPoints);
		Assert.Equal("1", Text("ScoreText"));
		Assert.Empty(AllInsects());
		Assert.False(MainClass.isGameOver);
		Kill(c);
		Assert.True(MainClass.isGameOver);
	}

	[Fact]
	public void ArmouredInsect()
	{
		Play(1);
		int c = Cell(false);
		Drop(Flies.ArmorFlyPref, Col(c), c, 2.5f);
		// The first catch only breaks the armour: no label, no points, hit count 1, a new colour
		// and the armour hidden. The second catch scores 5.
		Assert.Null(Eat(c));
		FlyMovements fly = Assert.Single(AllInsects());
		Assert.Equal("ArmorFly", fly.name);
		Assert.Equal(1, fly.FlyHitCount);
		Assert.NotEqual(FrogColour(c), Player.Colour(fly.gameObject, "fly"));
		Assert.False(fly.transform.FindChild("FlyArmor").renderer.enabled);
		Assert.NotNull(GameObject.Find("ArmorBreak(Clone)"));
		Assert.Equal(0, MainClass.TotalPoints);
		Assert.Equal("5", Eat(c));
		Assert.Equal("5", Text("ScoreText"));
		Assert.Empty(AllInsects());

		// Armour on, of the frog's own colour, reaching it.
		Drop(Flies.ArmorFlyPref, Col(c), c, 0);
		Wait(2.5f);
		Assert.True(MainClass.isGameOver);
		Assert.Equal(5, MainClass.TotalPoints);
	}

	[Fact]
	public void ScarierInsect()
	{
		Play(4);
		int king = Cell(true), norm = Cell(false);
		// On a normal frog the scarier insect removes that frog, 4 to 3, with no points and no
		// game over.
		Flies.createScarryFly(norm, Col(norm), norm);
		NoSpawns();
		Wait(5);
		Assert.Equal(3, Grid.FrogList.Count);
		Assert.Equal(0, Grid.GridInfo[norm]);
		Assert.Equal(0, MainClass.TotalPoints);
		Assert.False(MainClass.isGameOver);

		Flies.createScarryFly(king, Col(king), king);
		NoSpawns();
		Wait(2);
		Assert.Equal("ScarierFly", AllInsects()[0].name);
		// Eaten by the king with 3 frogs it gives 45, which is 15 times 3.
		Assert.Equal("45", Eat(king));
		Assert.Equal(3, Grid.FrogList.Count);
		Assert.Empty(AllInsects());
	}

	[Fact]
	public void Growth()
	{
		// Tuts_5 is left unset so the king tutorial runs.
		foreach (string key in new[] { "Tuts_1", "Tuts_2", "Tuts_3", "Tuts_4" }) PlayerPrefs.SetInt(key, 1);
		Host.Load("InGame");
		Host.Frame();
		NoSpawns();
		Clear();
		int c = Cell(false);
		for (int i = 0; i < 10; i++)
		{
			Drop(Flies.NormalFlyPref, Col(c), c, 1);
			Eat(c);
		}
		// Ten catches add a second frog, empty the progress bar and play Sound8.
		Assert.Equal(2, Grid.FrogList.Count);
		Assert.Equal("10", Text("ScoreText"));
		Assert.Equal(0, Progress);
		Assert.Equal("Sound8", Sound(0).clip.name);
		Assert.Equal(2, Grid.GridInfo.Sum());
		Assert.Equal(2, Grid.FrogInfo.Sum());

		// Two more forced frames bring four frogs, the fourth a king.
		MainClass.CatchTotalFlies = 10;
		Host.Frame();
		MainClass.CatchTotalFlies = 10;
		Host.Frame();
		NoSpawns();
		Assert.Equal(4, Grid.FrogList.Count);
		Assert.Equal(4, Grid.FrogInfo.Sum());
		Assert.Equal("KingFrog", Grid.FrogList[3].name);
		Assert.Equal("Disable", Layer);
		// The cell beside the king: left of it unless it is at the left edge. King 0 gives 1, king
		// 3 gives 2, king 2 gives 1.
		int king = Cell(true), next = king == 0 ? 1 : king == 3 ? 2 : king - 1;
		Assert.Equal(next, Assert.Single(AllInsects()).gridIndex);
		Wait(2.2f);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("KingFrogTutorial1(Clone)"));
		Wait(1);
		// Swiping up or away from the insect leaves the king; swiping toward it moves the king
		// there.
		Swipe("Cell" + king, "up");
		Swipe("Cell" + king, next > king ? "left" : "right");
		Assert.Equal("KingFrog", Grid.frogOnCell(king).name);
		Assert.NotNull(GameObject.Find("KingFrogTutorial1(Clone)"));
		Swipe("Cell" + king, next > king ? "right" : "left");
		Wait(1.5f);
		Assert.Equal("KingFrog", Grid.frogOnCell(next).name);
		Assert.NotNull(GameObject.Find("KingFrogTutorial2(Clone)"));
		// A swipe up on the new cell ends the tutorial and saves Tuts_5.
		Swipe("Cell" + next, "up");
		Assert.True(PlayerPrefs.HasKey("Tuts_5"));
		Assert.Equal("HUD", Layer);
		Assert.Equal(1, Time.timeScale);
		Wait(3);
		// Ten points from the catches plus 60 from the king's catch with four frogs.
		Assert.Equal(10 + 60, MainClass.TotalPoints);
		Assert.Equal(4, Grid.FrogList.Count);
	}

	[Fact]
	public void Growth_KingPlacementAndCap()
	{
		Play(4);
		Assert.Equal(new[] { "NormFrog", "NormFrog", "NormFrog", "KingFrog" }, Grid.FrogList.Select(f => f.name));
		// At four frogs a further forced frame adds none.
		MainClass.CatchTotalFlies = 10;
		Host.Frame();
		Assert.Equal(4, Grid.FrogList.Count);
		int king = Cell(true);
		// Every frog but the king is killed; one frog is left and the game goes on.
		for (int i = 0; i < 4; i++) if (i != king) Drop(Flies.NormalFlyPref, (Col(i) + 1) % 4, i, 0);
		Wait(2.5f);
		Assert.Single(Grid.FrogList);
		Assert.False(MainClass.isGameOver);
		// The dead frogs' colours are free again: the next frogs join beside the king.
		int[] sides = king == 0 ? new[] { 1 } : king == 3 ? new[] { 2 } : new[] { king - 1, king + 1 };
		foreach (int side in sides)
		{
			MainClass.CatchTotalFlies = 10;
			Host.Frame();
			Assert.Equal("NormFrog", Grid.frogOnCell(side)?.name);
		}
		while (Grid.FrogList.Count < 4) { MainClass.CatchTotalFlies = 10; Host.Frame(); }
		Assert.Single(Grid.FrogList, f => f.name == "KingFrog");
		Assert.Equal(4, Grid.FrogInfo.Sum());
	}

	[Fact]
	public void SwipeKing()
	{
		Play(4);
		// d is -1 unless the king is on cell 0, and n is the neighbour on that side. dir[1 - d]
		// points toward the king, dir[1 + d] away from it.
		int king = Cell(true), d = king > 0 ? -1 : 1, n = king + d;
		string[] dir = { "left", "", "right" };
		string kc = FrogColour(king), nc = FrogColour(n);
		// A normal frog swiped either way keeps its cell and colour.
		Swipe("Cell" + n, dir[1 - d]);
		Swipe("Cell" + n, dir[1 + d]);
		Wait(0.2f);
		Assert.Equal(nc, FrogColour(n));
		Assert.Equal(kc, FrogColour(king));

		// The king swiped toward n trades cells and colours with that frog.
		Swipe("Cell" + king, dir[1 + d]);
		Wait(0.2f);
		Assert.Equal("KingFrog", Grid.frogOnCell(n).name);
		Assert.Equal(kc, FrogColour(n));
		Assert.Equal(nc, FrogColour(king));

		// The frog now on the king's old cell dies; the king then moves back into the empty cell,
		// leaving n empty.
		Kill(king);
		Assert.Equal(0, Grid.GridInfo[king]);
		Swipe("Cell" + n, dir[1 - d]);
		Wait(0.2f);
		Assert.Equal("KingFrog", Grid.frogOnCell(king).name);
		Assert.Null(Grid.frogOnCell(n));
		Assert.Equal(new[] { 0, 1 }, new[] { Grid.GridInfo[n], Grid.GridInfo[king] });
	}

	[Fact]
	public void FrogDies()
	{
		Play(2);
		int a = Grid.getCurrFrogIndex(Grid.FrogList[0]), b = Grid.getCurrFrogIndex(Grid.FrogList[1]);
		// One catch fills 0.1 of the bar before the death.
		Drop(Flies.NormalFlyPref, Col(b), b, 1);
		Eat(b);
		Assert.Equal(0.1f, Progress, 3);
		Drop(Flies.NormalFlyPref, Col(a), a, 4);
		Drop(Flies.NormalFlyPref, Col(b), b, 4);
		string face = "NormFrogDie" + FrogColour(a);
		// The dead frog leaves one face named by its colour, its insects are removed, and progress
		// and the catch count drop to 0; the game goes on.
		Kill(a);
		Assert.Equal(1, Count(face));
		Assert.Single(Grid.FrogList);
		Assert.Equal(0, Grid.GridInfo[a]);
		Assert.Equal(b, Assert.Single(AllInsects()).gridIndex);
		Assert.Equal(0, Progress);
		Assert.Equal(0, MainClass.CatchTotalFlies);
		Assert.False(MainClass.isGameOver);
		// Cleared so only Kill's insect hits the last frog.
		Clear();
		Kill(b);
		Assert.True(MainClass.isGameOver);
		// A second after the last death the state is GameOver and the continue screen shows.
		Wait(1);
		Assert.Equal(MainClass.GamePlayState.GameOver, MainClass.gamePStateObj);
		Assert.Equal("Continue", Layer);
	}

	[Theory]
	[InlineData(1, false, true, 1)]
	[InlineData(4, false, false, 1)]
	[InlineData(4, true, true, 4)]
	public void Deaths_KingOrLastEndsGame(int frogs, bool king, bool over, int faces)
	{
		// Killing the king ends the game and all four frogs show faces; killing a normal frog
		// leaves three.
		Play(frogs);
		Kill(Cell(king));
		Assert.Equal(over, MainClass.isGameOver);
		Assert.Equal(faces, Count("FrogDie"));
		Assert.Equal(over ? 0 : frogs - 1, Grid.FrogList.Count(f => f.activeSelf));
	}

	[Theory]
	[InlineData("NormalFly", 1, 1)]
	[InlineData("TimerFly", 2, 6)]
	[InlineData("ArmorFly", 3, 15)]
	[InlineData("ScarierFly", 4, 60)]
	public void Scoring_ByKindTimesFrogCount(string kind, int frogs, int points)
	{
		Play(frogs);
		// With four frogs the king is used.
		int c = Cell(frogs == 4);
		// The prefab array is read through its field name, kind plus "Pref".
		Drop((GameObject[])typeof(FliesMangaer).GetField(kind + "Pref").GetValue(Flies), Col(c), c, 2);
		// Armour needs a first catch to break it.
		if (kind == "ArmorFly") Eat(c);
		// Points are the kind's value times the frog count: 1×1, 3×2, 5×3, 15×4.
		Assert.Equal(points.ToString(), Eat(c));
		Assert.Equal(points, MainClass.TotalPoints);
		Assert.Equal(points.ToString(), Text("ScoreText"));
	}

	[Fact]
	public void ChangeFrogColor()
	{
		Play(1);
		GameObject body = Grid.FrogList[0].GetComponent<FrogAnimationController>().frogBody;
		// Eight calls each move the body to a different one of four colours.
		Color[] four = { Color.red, Color.yellow, Color.green, Color.blue };
		for (int i = 0; i < 8; i++)
		{
			Color before = body.renderer.material.color;
			Frogs.changeFrogColor(body);
			Assert.NotEqual(before, body.renderer.material.color);
			Assert.Contains(body.renderer.material.color, four);
		}
		// A null body must not throw.
		Frogs.changeFrogColor(null);
	}
}
