/*
 * Drives the game from standard input. It opens the world with the prefs file named by
 * PLAYERPREFS_FILE, or playerprefs.txt, then registers and loads the first scene and runs one
 * frame so its scripts start before any command. After that it hands each input line to Command,
 * which turns wait, tap, key escape, click and show into frames, presses or printed reports.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's part: loads the first scene, then runs the frames and hands on the player's
/// commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program {

	static void Main() {
		Engine.NewWorld(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
		Scenes.Register();
		SceneManager.LoadScene("FirstScene");
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	public static void Command(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var command = words.Length == 0 ? "" : words[0];
		float x = 0f, y = 0f;
		// numbers is true only when the second word, and the third if there is one, parse as
		// floats; x and y stay 0 otherwise. Each command also demands its exact word count, so
		// "wait 1 2" or "tap 5" ends as an unknown command.
		bool numbers = words.Length > 1 && Number(words[1], out x) && (words.Length < 3 || Number(words[2], out y));
		if (command == "wait" && words.Length == 2 && numbers) {
			Run(x);
		} else if (command == "tap" && words.Length == 3 && numbers) {
			Engine.Tap(x, y);
			// Run(Engine.Step) is Step / Step rounded, exactly one frame, so the tap is handled
			// before the next line is read.
			Run(Engine.Step);
		} else if (line.Trim() == "key escape") {
			Engine.Back();
			Run(Engine.Step);
		} else if (command == "click" && words.Length == 2) {
			var button = GameObject.Find(words[1]);
			if (button && button.GetComponent<tk2dButton>() != null) {
				button.GetComponent<tk2dButton>().Press();
			} else {
				Console.WriteLine("no active button " + words[1]);
			}
		} else if (command == "show" && words.Length == 2) {
			Show(words[1]);
		} else if (command != "") {
			Console.WriteLine("unknown command: " + line.Trim());
		}
	}

	// Runs the frames of that much game time.
	static void Run(float seconds) {
		// The frame count is seconds / Engine.Step rounded to the nearest whole number, with ties
		// to even, and is recomputed each pass; once the game quits no further frame runs.
		for (int i = 0; i < Math.Round(seconds / Engine.Step) && !Engine.quit; i++) {
			Engine.Frame();
		}
	}

	static void Show(string name) {
		var o = Engine.Find(name);
		if (o == null) {
			Console.WriteLine("no object " + name);
			return;
		}
		var p = o.transform.position;
		var s = o.transform.localScale;
		// The invariant culture keeps a dot as the decimal mark whatever the machine's locale, as
		// in "Bird at 0.00 -2.75 scale 1.00 1.00 active".
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.00} {2:0.00} scale {3:0.00} {4:0.00} {5}",
			name, p.x, p.y, s.x, s.y, o.activeSelf ? "active" : "inactive"));
	}

	static bool Number(string word, out float value) {
		// The invariant culture means "0.45" parses the same on every machine; a word that fails
		// leaves value at 0 and the caller treats the line as not a number command.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
