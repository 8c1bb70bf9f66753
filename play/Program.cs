using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the boot scene, runs the engine and reads the player's gestures from standard
/// input, one a line, printing what the player would see and hear after each.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Boot.Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host.Run(1f);
		int shown = Report(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			string said = Gestures.Do(line);
			if (said != null)
				Console.WriteLine("  " + said);
			shown = Report(shown);
			if (Host.Log.Contains("quit"))
				return 0;
		}
		return 0;
	}

	static int Report(int shown)
	{
		foreach (string what in Host.Log.Skip(shown))
			Console.WriteLine("  " + what);
		Console.WriteLine("  [screen " + Boot.Screen + "]");
		return Host.Log.Count;
	}
}
