// The start: builds the scene, runs its first frame, then a frame after each typed command.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main () {
		Cena cena = new Cena ();
		Engine.Frame ();
		Console.Write (cena.Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			// A line of fewer than two words gets a blank command and so the help text, with no
			// frame run.
			string command = words.Length < 2 ? "" : words [0];
			if (command == "press") {
				// VALUE defaults to 1; float.Parse throws on text that is not a number.
				Input.Press (words [1], words.Length > 2 ? float.Parse (words [2], CultureInfo.InvariantCulture) : 1f);
			} else if (command == "release") {
				Input.Release (words [1]);
			} else if (command == "frames") {
				frames = int.Parse (words [1]);
			} else if (command != "click") {
				Console.WriteLine ("commands: press NAME [VALUE], release NAME, frames N, click NAME");
				continue;
			} else if (!cena.Click (words [1])) {
				Console.WriteLine ("no button " + words [1] + " on screen");
			}
			// Only frames N runs more than one frame.
			for (int i = 0; i < frames; i++) {
				Engine.Frame ();
			}
			Console.Write (cena.Screen ());
		}
	}
}
