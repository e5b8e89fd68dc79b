// The start: builds the scenes, loads "Splash", runs frames of 1/30 s and plays from commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Load("Splash");
		Host.Run(0.5f);
		Console.Write(Player.Screen() + "> ");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Player.Command(line)) break;
			}
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
			Console.Write(Player.Screen() + "> ");
		}
	}
}
