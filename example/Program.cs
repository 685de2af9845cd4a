// The host's part: starts the game as the Unity player would and reads the commands of the README from standard input.
using System;
using UnityEngine;

public static class Program {
	public static void Main () {
		Host.KeepPrefs(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
		World.Start();
		string line;
		while ( (line = Console.ReadLine()) != null && line.Trim() != "quit" ) {
			Console.WriteLine("> " + line);
			World.Command(line);
		}
	}
}
