// Starts the game at the main menu and plays it from commands read one a line from standard input.
using System;
using UnityEngine;

public static class Program {
	public static void Main () {
		Commands commands = new Commands();
		Print(commands.Start());
		string line;
		while (!EngineHost.quit && (line = Console.ReadLine()) != null) {
			try {
				Print(commands.Run(line));
			} catch (ArgumentException e) {
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	static void Print (System.Collections.Generic.List<string> lines) {
		foreach (string l in lines) Console.WriteLine(l);
	}
}
