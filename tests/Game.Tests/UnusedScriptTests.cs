/*
 * Each test builds a one-off level on a reset engine, then checks a single script in isolation.
 * Level resets the engine to the test's folder, registers a level built by the callback and loads
 * it. Only the objects the callback creates exist, and Play's waits set the timings.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The scripts no level uses, each attached in a level of the test's own.</summary>
public class UnusedScriptTests : GameTest
{
	/// <summary>A fresh engine (no title, so no GameManager) with only this level, loaded.</summary>
	void Level(Action build)
	{
		// Resetting first clears any earlier levels and the title scene, so no GameManager runs.
		Engine.Reset(folder);
		Engine.AddLevel("Test", build);
		Engine.Load("Test");
	}

	[Fact]
	public void MetricManagerAppendsThePlayTimeOnQuit()
	{
		// Writing earlier content first shows that the metrics log is appended to rather than
		// overwritten.
		File.WriteAllText(Path.Combine(folder, "Metrics.txt"), "earlier session\n");
		Level(() => new GameObject("MetricManager").AddComponent<MetricManager>());

		Play("wait 1.5", "quit");
		// The play time of 1.5 matches the single wait before the quit.
		Assert.Equal("earlier session\n\r\nNew Log Entry : \n\n\nPlay Time: 1.5\n-------------------------------\n", Metrics());
	}

	[Fact]
	public void PauseEscapeFreezesTimeAndControlsThenResumes()
	{
		Level(() =>
		{
			var player = new GameObject("Player");
			player.AddComponent<MouseLook>();
			player.AddComponent<CharacterMotor>();
			var camera = new GameObject("Player Camera");
			camera.transform.parent = player.transform;
			camera.AddComponent<MouseLook>();
			new GameObject("Pause").AddComponent<Pause>();
		});
		// These are the three behaviours that Escape must disable and then re-enable.
		Behaviour[] controls = { Find<MouseLook>("Player"), Find<CharacterMotor>("Player"), Find<MouseLook>("Player Camera") };

		Play("wait 0.1", "key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.All(controls, c => Assert.False(c.enabled));
		Play("wait 0.1", "key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.All(controls, c => Assert.True(c.enabled));
	}

	[Fact]
	public void UnityReferenceHelperGivesACopyAGuidOfItsOwn()
	{
		Level(() => new GameObject("Node").AddComponent<UnityReferenceHelper>());
		var helper = Find<UnityReferenceHelper>("Node");
		Assert.NotEmpty(helper.GetGUID());
		Assert.Contains("Created new GUID - " + helper.GetGUID(), Output);

		// A copy made with Instantiate must get a different GUID from the original and log its own
		// creation.
		var copy = ((GameObject)UnityEngine.Object.Instantiate(helper.gameObject, Vector3.zero, Quaternion.identity)).GetComponent<UnityReferenceHelper>();
		Assert.NotEqual(helper.GetGUID(), copy.GetGUID());
		Assert.Contains("Created new GUID - " + copy.GetGUID(), Output);
	}

	[Fact]
	public void SelfDestroyRemovesItsObjectAfterHalfASecond()
	{
		Level(() => new GameObject("Spark").AddComponent<SelfDestroy>());

		// The waits of 0.48 s and 0.52 s bracket the half-second lifetime.
		Play("wait 0.48");
		Assert.True(GameObject.Find("Spark") != null);
		Play("wait 0.04");
		Assert.True(GameObject.Find("Spark") == null);
	}
}
