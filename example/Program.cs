// Does Unity's part: the player's entry point. Reads commands from standard input, one a line, and
// prints the screen after each; at the end of its input it quits as Unity does.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "village-data");
		int seed = Environment.TickCount;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed")
				seed = int.Parse(args[++i]);
			else
				dataPath = args[i];
		}
		Host.Start(dataPath, seed);
		Console.Write(Host.Screen());
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Host.Command(line);
			Console.Write(Host.Screen());
		}
		Engine.Quit();
	}
}
