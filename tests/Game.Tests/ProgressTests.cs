/*
 * The tests walk the player through the lab's milestones: the checkpoint, the route triggers, the
 * trail of lights, the ending, and the tower exit back to the title. Distances come from holding W
 * or S at 5 units a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	static Vector3 PlayerAt { get { return GameObject.Find("Player").transform.position; } }

	/// <summary>
	/// The cast holds because the stub's FindObjectsOfType builds its array with the requested
	/// element type.
	/// </summary>
	static TrailingLightBehavior[] TrailLights() { return (TrailingLightBehavior[])Object.FindObjectsOfType(typeof(TrailingLightBehavior)); }

	/// <summary>A new game: uses the charger from z 3.5, then walks the corridor out of the end trigger to z 42.</summary>
	void LeaveTheEndTrigger()
	{
		PastIntro();
		Play("hold W", "wait 0.7", "release W", "wait 0.3", "key E", "hold W", "wait 7.8", "release W");
	}

	[Fact]
	public void CheckpointBecomesTheRespawnRemovesTheTutorialAndLightsUp()
	{
		PastIntro();
		Light light = Find<Light>("CheckPointLight");
		Play("hold W", "wait 3.5");
		Assert.False(light.enabled);
		// At 3.5 s the player is at z 17.5 with the light off; by 4.5 s, at z 22.5, the checkpoint
		// has been crossed and the light is on.
		Play("wait 1", "release W");
		Assert.True(light.enabled);
		Assert.InRange(light.intensity, 0.5f, 7.5f);
		Assert.Equal(new Vector3(0, 0, 23), Manager.respawnPosition);
		Play("wait 2.5");
		Assert.NotNull(GameObject.Find("TutorialLevel"));
		Play("wait 0.5");
		Assert.Null(GameObject.Find("TutorialLevel"));
		Assert.InRange(light.intensity, 7.9f, 8.2f);

		// Back and forth until the FLO runs out, away from the checkpoint.
		Play("hold S", "wait 4", "release S", "hold W", "wait 4", "release W", "hold S", "wait 5", "release S");
		Assert.Equal(1, Manager.playerDeath);
		Assert.True(PlayerAt.z < 10);
		Play("wait 2");
		Assert.Equal(new Vector3(0, 0, 23), PlayerAt);
	}

	[Fact]
	public void CrossingARouteRecordsItRemovesFirstRobotAndTheTriggerAndWakesItsRobot()
	{
		PastIntro();
		// An inactive object is invisible to GameObject.Find, so the later non-null result shows
		// that the route woke the robot.
		GameObject.Find("CenterRobot").SetActive(false); // waiting to be woken
		// 5.8 s at 5 units a second takes the player to z 29, through the CENTER trigger.
		Play("hold W", "wait 5.8", "release W");
		Assert.Equal("CENTER", Manager.pathTaken);
		Assert.Null(GameObject.Find("FirstRobot"));
		Assert.NotNull(GameObject.Find("CenterRobot"));
		Assert.Null(GameObject.Find("CENTER"));

		// Left to x -4, then back down through SIDE at z 28.
		Play("mouse 273 360", "hold W", "wait 0.72", "release W", "mouse 93 360", "hold W", "wait 0.6", "release W");
		Assert.True(PlayerAt.z < 27);
		Assert.Equal("SIDE", Manager.pathTaken);
		Assert.NotNull(GameObject.Find("NorthRobot"));
		Assert.Null(GameObject.Find("SIDE"));
		Assert.DoesNotContain("Exception", Output);
	}

	[Fact]
	public void TrailLightsFallEverySecondOfWalkingApartFromEarlierOnesAtTheFloOfTheirMoment()
	{
		PastIntro(); // 13 s standing at the spawn leave one light there
		Assert.Equal(new Vector3(0, 0.1f, 0), Assert.Single(TrailLights()).transform.position);
		Play("wait 0.5", "hold W", "wait 1"); // this second's drop would fall within 3 units of it
		Assert.Single(TrailLights());

		PlayerHealth flo = Find<PlayerHealth>("Player");
		// Each further second of walking adds exactly one light, parented under an instantiated
		// PointLight, whose intensity lies between the FLO at the second's end and at its start.
		for (int count = 2; count <= 4; count++)
		{
			float before = flo.health;
			Play("wait 1");
			TrailingLightBehavior[] lights = TrailLights();
			Assert.Equal(count, lights.Length);
			Assert.Equal("PointLight(Clone)", lights.Last().transform.parent.name);
			Assert.InRange(lights.Last().light.intensity, flo.health, before);
		}
		Play("release W", "hold S", "wait 3", "release S"); // back over the trail
		// TakeWhile stops at the light itself, so each light is checked only against those ahead
		// of it in the array, each at least 3 units away.
		foreach (TrailingLightBehavior light in TrailLights())
			Assert.All(TrailLights().TakeWhile(l => l != light), earlier => Assert.True(Vector3.Distance(earlier.transform.position, light.transform.position) >= 3));
	}

	[Fact]
	public void LeavingTheEndTriggerLogsTheRunPlaysTheEndingAndShowsTheEndScreen()
	{
		LeaveTheEndTrigger();
		PlayerHealth player = Find<PlayerHealth>("Player");
		Assert.True(player.invincible);
		Assert.True(Manager.endGame);
		Assert.False(Find<Light>("PlayerLight").enabled);
		Assert.False(Find<Light>("PlayerFlashLight").enabled);
		Assert.Equal("\nPlay Time\t0:22\n\nDeaths\t0\n\nRoute Taken\tCENTER\n\n>>>ChargerStation Consumption\n\nCharger_1\t1\t95\t0:14\n\t\t\t\n", Metrics());
		// The tower exit stays off during the ending and is enabled again by the time the end
		// screen shows.
		Assert.False(Find<BoxCollider>("TowerExitTrigger").enabled);

		Play("wait 6");
		Assert.Equal(1, player.health);
		Assert.Contains("LAMBDA 0\nTESTING COMPLETED\n", Find<GUIText>("MessageLog").text);
		Play("wait 18"); // 24 s in: the camera sequence, input off
		Assert.False(Manager.enableInput);
		Assert.Matches("(?s)iTween: RotateUp on User Hand\n.*CameraRotateDown.*Shake Small", Output);
		Assert.DoesNotContain("CameraRotateNormal", Output);
		Play("wait 12"); // 36 s in: input on, the end screen
		Assert.True(Manager.enableInput);
		Assert.Matches("(?s)Shake Small.*CameraRotateNormal", Output);
		string end = Engine.Screen();
		Assert.Contains("YOU HAVE SUCCESSFULLY COMPLETED THE EXPERIMENT", end);
		Assert.Contains(" PATH TAKEN:              CENTER", end);
		Assert.Contains(" ARTIFACT FOUND:        NO", end);
		Assert.Contains("YOU MAY EXIT LAB", end);
		Assert.True(Find<BoxCollider>("TowerExitTrigger").enabled);

		Play("key Escape");
		// Escape opens the pause menu in place of the end screen, and a second Escape brings the
		// end screen back.
		Assert.DoesNotContain("YOU MAY EXIT LAB", Engine.Screen());
		Play("key Escape");
		Assert.Contains("YOU MAY EXIT LAB", Engine.Screen());
	}

	[Fact]
	public void TowerExitWhitesOutToTheTitleWithTheStateResetAndANewGameStartsWithTheIntro()
	{
		LeaveTheEndTrigger();
		// After the 36 s ending, half a second of walking (2.5 units) takes the player into the
		// tower exit.
		Play("wait 36", "hold W", "wait 0.5", "release W", "wait 1");
		Assert.Contains("Commencing White Out", Output);
		Play("wait 3");
		Assert.Equal("TitleScreen_2", Application.loadedLevelName);
		Assert.False(Manager.endGame);
		Assert.False(Manager.endingScene);
		Assert.True(Manager.newGame);

		NewGame();
		Play("wait 0.5");
		Assert.Equal("TI_LAB", Application.loadedLevelName);
		// Two quick fades in all: the intro played again for the second game.
		Assert.Equal(2, Output.Split("iTween: Fade Out Quick on Player Camera").Length - 1);
		Assert.False(Manager.enableInput);
		// The new game puts the player back at the origin, not at the checkpoint passed in the
		// first run.
		Assert.Equal(Vector3.zero, PlayerAt);
	}
}
