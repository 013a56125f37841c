using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part of starting the game: registers the levels, loads the title and runs the
/// commands read from standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start(Directory.GetCurrentDirectory());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
		Application.Quit();
	}

	public static void Start(string dataPath)
	{
		Engine.Reset(dataPath);
		Levels.Register();
		Engine.Load("TitleScreen_2");
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "mouse": Engine.Point(Number(words[1]), Number(words[2])); break;
			case "click": Engine.Click(); break;
			case "key": Engine.Press(Key(words[1])); break;
			case "hold": Engine.Hold(Key(words[1])); break;
			case "release": Engine.Release(Key(words[1])); break;
			case "wait": Engine.Run(Number(words[1])); break;
			case "screen": Console.WriteLine(Engine.Screen()); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static KeyCode Key(string word) { return Enum.Parse<KeyCode>(word, true); }
}
