/*
 * The tests follow the player through the intro, FLO drain and footsteps, low-FLO effects, death
 * and respawn, the pause menu and the main menu, reading the GameManager's fields, the message
 * log, the GUI record, the printed output and the metrics file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LabPlayerTests : GameTest
{
	/// <summary>
	/// The text the message log is expected to type out, 70 characters in all.
	/// </summary>
	const string Boot = "SYSTEM ONLINE\nSERVER CONNECTION ESTABLISHED\nCLIENT: LAMBDA PROTOYPE-0\n";

	static PlayerHealth Health { get { return Find<PlayerHealth>("Player"); } }

	/// <summary>
	/// Counts a phrase in everything printed since the test began.
	/// </summary>
	int Count(string text) { return Output.Split(text).Length - 1; }

	[Fact]
	public void NewGameIntroFadesInThenGivesInputAndTypesTheBootMessage()
	{
		NewGame();
		Play("wait 0.3");
		Assert.Equal(GameObject.Find("SpawnPoint").transform.position, Manager.respawnPosition);
		Assert.False(Manager.enableInput);
		Play("wait 12.3"); // just short of 12.7 s after the intro began
		Assert.False(Manager.enableInput);
		Assert.Contains("iTween: Fade Out Quick on Player Camera\niTween: Fade In on Player Camera\nCamera faded in\n", Output);
		Play("wait 0.2");
		Assert.True(Manager.enableInput);

		GUIText log = Find<GUIText>("MessageLog");
		Assert.Equal("", log.text);
		Play("wait 3.2"); // queued 3 s after input came back: a few letters are typed
		int typed = log.text.Length;
		Assert.InRange(typed, 1, 30);
		Play("wait 0.2");
		// Ten more letters in 0.2 s means 50 letters a second; at that rate the 70 characters take
		// 1.4 s, which the next 1.5 s wait covers.
		Assert.Equal(Boot.Substring(0, typed + 10), log.text);
		Play("wait 1.5");
		Assert.Equal(Boot, log.text);
		Play("wait 7.9"); // 9.9 s after it was queued
		Assert.Equal(Boot, log.text);
		Play("wait 1.7");
		// The log clears between 9.9 and 11.6 s after the message was queued.
		Assert.Equal("", log.text);
	}

	[Fact]
	public void WalkingAndRunningDrainTheFloAndStepInTime()
	{
		PastIntro();
		var state = Find<PlayerState>("Player");
		var motor = Find<CharacterMotor>("Player");
		var foot = Find<FootstepSFX>("Player");
		float StepGap() // seconds between two footsteps
		{
			var starts = new List<float>();
			// Samples every 0.02 s for at most 2 s; with fewer than two switches into Playing,
			// starts[1] throws and fails the test.
			for (int i = 0; i < 100 && starts.Count < 2; i++)
			{
				var before = foot.playState;
				Play("wait 0.02");
				if (before != FootstepSFX.PlaySoundState.Playing && foot.playState == FootstepSFX.PlaySoundState.Playing) starts.Add(Time.time);
			}
			return starts[1] - starts[0];
		}
		float Drain() { float before = Health.health; Play("wait 1"); return before - Health.health; }

		Play("hold W", "wait 0.5");
		Assert.Equal(PlayerState.PlayerStateEnum.Walking, state.playerState);
		Assert.Equal(5, motor.movement.maxForwardSpeed);
		Assert.Equal(0.06f, Drain(), 4);
		// At 5 units a second, a step every 0.4 s means one step per 2 units, with 0.05 s of slack
		// for the sampling.
		Assert.InRange(StepGap(), 2 / 5f, 2 / 5f + 0.05f);

		Play("hold LeftShift", "wait 0.5");
		Assert.Equal(PlayerState.PlayerStateEnum.Running, state.playerState);
		Assert.True(Find<ParticleSystem>("Run Particle").enableEmission);
		Assert.Equal(0.06f * 1.33f, Drain(), 4);
		float speed = motor.movement.maxForwardSpeed;
		Assert.InRange(StepGap(), 2 / speed, 2 / speed + 0.05f);

		Play("release W", "release LeftShift", "wait 1");
		Assert.Equal(PlayerState.PlayerStateEnum.Standing, state.playerState);
		Assert.Equal(0, Drain());
		Assert.Equal(FootstepSFX.PlaySoundState.Off, foot.playState);
		Assert.Contains("GUILight: FLO: 68%", Engine.Screen()); // health 0.685

		state.lowWalkingSpeed = 2; // a floor under the walking speed lets the cap follow the FLO
		Play("hold W", "wait 0.1");
		// With the FLO at 0.685, the cap becomes 5 × 0.685 ≈ 3.43, inside the 3.35 to 3.45 range.
		Assert.InRange(motor.movement.maxForwardSpeed, 5 * 0.67f, 5 * 0.69f);
	}

	[Fact]
	public void LowFloBringsStaticAndEmptyFloRespawnsAtTheCheckpoint()
	{
		PastIntro();
		// 4.6 s of walking covers 23 units, past the checkpoint at z 22; respawnPosition then
		// holds the checkpoint's (0, 0, 23).
		Play("hold W", "wait 4.6", "release W", "hold S"); // through the checkpoint at z 22, then back
		Assert.Equal(new Vector3(0, 0, 23), Manager.respawnPosition);
		var camera = GameObject.Find("Player Camera");
		Play("wait 5.1");
		Assert.InRange(Health.health, 0.41f, 0.43f);
		Assert.False(camera.GetComponent<NoiseEffect>().enabled);
		Play("wait 0.4");
		Assert.True(camera.GetComponent<NoiseEffect>().enabled);
		var vignette = new List<float>();
		for (int i = 0; i < 20; i++) { Play("wait 0.1"); vignette.Add(camera.GetComponent<Vignetting>().intensity); }
		// Sampled every 0.1 s over 2 s, the vignette both rises above 14 and falls below 1, so it
		// pulses.
		Assert.True(vignette.Max() > 14 && vignette.Min() < 1);

		Play("wait 4.8");
		Assert.Contains("iTween: Death on Player\niTween: Fade Out on Player Camera\n", Output);
		Assert.Equal(1, Manager.playerDeath);
		Play("release S", "wait 2.5");
		Assert.Equal(Manager.respawnPosition, GameObject.Find("Player").transform.position);
		Assert.Equal(1, Health.health);
		Assert.True(Manager.enableInput);
		// Respawning does not replay the intro's quick fade, which ran once when the game began.
		Assert.Equal(1, Count("Fade Out Quick"));
	}

	[Fact]
	public void EscapePausesAndTheSliderSetsTheSensitivity()
	{
		PastIntro();
		Play("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Find<MouseLook>("Player").enabled);
		Assert.False(Find<CharacterMotor>("Player").enabled);
		Assert.Contains("button: MAIN MENU\nbutton: EXIT GAME\nlabel: CAMERA SENSITIVITY", Engine.Screen());

		// Using the slider's formula: (401.2 - 301.2) / 150 × (10 - 1) + 1 = 7.
		Play("mouse 401.2 584", "click", "wait 0.1"); // slider: GUI x 301.2 to 451.2 (1 to 10), y 133 to 139
		Assert.Equal(7, Find<MouseLook>("Player").sensitivityX, 3);
		Assert.Equal(7, Find<MouseLook>("Player Camera").sensitivityY, 3);

		Play("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Find<MouseLook>("Player").enabled);
		Assert.True(Find<CharacterMotor>("Player").enabled);
		Assert.DoesNotContain("MAIN MENU", Engine.Screen());
	}

	[Fact]
	public void MainMenuStartsOverAndExitGameWritesTheMetrics()
	{
		PastIntro();
		GameManager first = Manager;
		Play("hold W", "wait 4.6", "release W"); // through the checkpoint
		Play("key Escape", "mouse 126 273", "click", "wait 2.1"); // MAIN MENU: GUI y 432 to 462
		Assert.Contains("iTween: Fade Out on Player Camera", Output);
		Assert.Equal("TitleScreen_2", Application.loadedLevelName);
		Assert.Same(first, Assert.Single(Object.FindObjectsOfType(typeof(GameManager)))); // the title's own copy went
		NewGame();
		Assert.Equal("TI_LAB", Application.loadedLevelName);
		Play("wait 0.3");
		// The second new game plays the intro again, giving a second quick fade.
		Assert.Equal(2, Count("Fade Out Quick on Player Camera"));
		Assert.False(Manager.enableInput);
		Assert.Equal(GameObject.Find("SpawnPoint").transform.position, Manager.respawnPosition);

		Play("wait 13", "key Escape", "mouse 126 201", "click"); // EXIT GAME: GUI y 504 to 534
		Assert.True(Engine.quit);
		// Play Time 0:14 covers only the second game, since the first one already ran over 20 s;
		// that game crossed no route and used no charger, so those sections are empty.
		Assert.Equal("\nPlay Time\t0:14\n\nDeaths\t0\n\nRoute Taken\t\n\n>>>ChargerStation Consumption\n\t\t\t\n"
			+ "---End of current player session---\n\t\t\t\n", Metrics());
	}
}
