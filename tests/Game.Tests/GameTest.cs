using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a fresh engine with the example's levels in a temporary data folder, drives it with the
/// example's commands and keeps what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
	readonly StringWriter printed = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(printed);
		Program.Start(folder);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected string Output { get { return printed.ToString(); } }

	/// <summary>Clicks New Game on the title and waits for the lab to load.</summary>
	protected void NewGame() { Play("mouse 453 360", "click", "wait 3.6"); }

	/// <summary>A new game, past its intro: input is on again.</summary>
	protected void PastIntro() { NewGame(); Play("wait 13"); }

	/// <summary>Holds W as long as walking the given units takes (5 a second), then stops.</summary>
	protected void Walk(float units) { Play("hold W", "wait " + (units / 5).ToString(CultureInfo.InvariantCulture), "release W", "wait 0.2"); }

	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	protected static GameManager Manager { get { return Find<GameManager>("GameManager"); } }

	protected string Metrics()
	{
		using var reader = new StreamReader(new FileStream(Path.Combine(folder, "Metrics.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
		return reader.ReadToEnd();
	}
}
