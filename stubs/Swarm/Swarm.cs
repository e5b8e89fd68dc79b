// Stand-in for the Swarm leaderboard SDK (Swarm, SwarmLeaderboard): prints and keeps what it was given; nothing leaves the machine.
using UnityEngine;
using System.Collections.Generic;

public static class Swarm
{
	// Test side: what the last init got.
	public static int AppId;
	public static string AppKey;

	public static void init(int appId, string appAuth)
	{
		Debug.Log("Swarm.init(" + appId + ", " + appAuth + ")");
		AppId = appId;
		AppKey = appAuth;
	}

	// Test only: forget init and the leaderboard calls.
	public static void Reset()
	{
		AppId = 0;
		AppKey = null;
		SwarmLeaderboard.Shown.Clear();
		SwarmLeaderboard.Scores.Clear();
	}
}

public static class SwarmLeaderboard
{
	// Test side: the leaderboard ids shown and the (leaderboard id, score) pairs submitted.
	public static List<int> Shown = new List<int>();
	public static List<KeyValuePair<int, float>> Scores = new List<KeyValuePair<int, float>>();

	public static void showLeaderboard(int leaderboardId)
	{
		Debug.Log("SwarmLeaderboard.showLeaderboard(" + leaderboardId + ")");
		Shown.Add(leaderboardId);
	}

	public static void submitScore(int leaderboardId, float score)
	{
		Debug.Log("SwarmLeaderboard.submitScore(" + leaderboardId + ", " + score + ")");
		Scores.Add(new KeyValuePair<int, float>(leaderboardId, score));
	}
}
