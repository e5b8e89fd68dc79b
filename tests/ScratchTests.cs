using UnityEngine;
using Xunit;

public class ScratchTests : GameTest
{
	[Fact]
	public void Scratch()
	{
		StartGame();
		NoSpawns();
		int cell = Grid.getCurrFrogIndex(Grid.FrogList[0]);
		string colour = FrogColour(cell);
		int c = System.Array.IndexOf(Scenes.Colours, colour);
		Drop(Holder.GetComponent<FliesMangaer>().NormalFlyPref, c, cell, 2);
		Swipe("Cell" + cell, "up");
		Wait(1);
		System.Console.Error.WriteLine(Player.Screen());
		Assert.Equal(Grid.FrogList.Count.ToString(), Text("ScoreText"));
	}
}
