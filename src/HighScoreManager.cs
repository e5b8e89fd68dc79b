using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the best scores of each game in PlayerPrefs, best first:
/// "TotalPlayer" + game holds the count, "TotalPlayer" + game + "Name" + i and
/// "TotalPlayer" + game + "Score" + i the i-th record (from 0).
/// </summary>
public static class HighScoreManager
{
	static int maxNoOfRecords = 5;
	
	public static void setMaxNoOfRecords(int n)
	{
		maxNoOfRecords = n;
	}
	
	/// <summary>
	/// Adds the score if it is among the best maxNoOfRecords; an equal score ranks below the
	/// older one.
	/// </summary>
	public static void saveHighScore(int score, string name, string game)
	{
		List<string> names = new List<string>();
		List<int> scores = new List<int>();
		loadRecords(game, names, scores);
		int oldCount = scores.Count;
		
		int index = scores.Count;
		for(int i = 0; i < scores.Count; i++)
		{
			if(score > scores[i])
			{
				index = i;
				break;
			}
		}
		names.Insert(index, name == null ? string.Empty : name);
		scores.Insert(index, score);
		
		while(scores.Count > Mathf.Max(maxNoOfRecords, 0))
		{
			names.RemoveAt(names.Count - 1);
			scores.RemoveAt(scores.Count - 1);
		}
		
		for(int i = 0; i < scores.Count; i++)
		{
			PlayerPrefs.SetString(nameKey(game, i), names[i]);
			PlayerPrefs.SetInt(scoreKey(game, i), scores[i]);
		}
		for(int i = scores.Count; i < oldCount; i++)
		{
			PlayerPrefs.DeleteKey(nameKey(game, i));
			PlayerPrefs.DeleteKey(scoreKey(game, i));
		}
		PlayerPrefs.SetInt(countKey(game), scores.Count);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns { names, scores }, best first, one a line.
	/// </summary>
	public static string[] displayHighScore(string game)
	{
		List<string> names = new List<string>();
		List<int> scores = new List<int>();
		loadRecords(game, names, scores);
		
		string[] scoreTexts = new string[scores.Count];
		for(int i = 0; i < scores.Count; i++)
		{
			scoreTexts[i] = scores[i].ToString();
		}
		
		string[] displayValue = new string[2];
		displayValue[0] = string.Join("\n", names.ToArray());
		displayValue[1] = string.Join("\n", scoreTexts);
		return displayValue;
	}
	
	static void loadRecords(string game, List<string> names, List<int> scores)
	{
		int count = PlayerPrefs.GetInt(countKey(game), 0);
		for(int i = 0; i < count; i++)
		{
			names.Add(PlayerPrefs.GetString(nameKey(game, i), string.Empty));
			scores.Add(PlayerPrefs.GetInt(scoreKey(game, i), 0));
		}
	}
	
	static string countKey(string game)
	{
		return "TotalPlayer" + game;
	}
	
	static string nameKey(string game, int i)
	{
		return "TotalPlayer" + game + "Name" + i;
	}
	
	static string scoreKey(string game, int i)
	{
		return "TotalPlayer" + game + "Score" + i;
	}
}
