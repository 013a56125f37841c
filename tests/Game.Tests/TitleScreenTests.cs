/*
 * Uses mouse positions and clicks to check the three title-screen choices. New Game lights up,
 * fades out and then loads TI_LAB. Credits toggles open with a click and closed with Escape. Exit
 * quits and closes the session in the metrics log.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleScreenTests : GameTest
{
	[Fact]
	public void NewGameLightsUpThenLoadsTheLabAfterTheFade()
	{
		Play("mouse 453 360");
		Assert.True(Manager.cursorActive);
		// The mouse light must sit at the title camera's position both before and after the mouse
		// moves.
		Assert.Equal(GameObject.Find("TitleCamera").transform.position, GameObject.Find("MouseLight").transform.position);
		Play("mouse 460 365");
		Assert.Equal(GameObject.Find("TitleCamera").transform.position, GameObject.Find("MouseLight").transform.position);

		// The timings bracket each stage: light tweens by 0.1 s with no fade yet, the fade by 1.6
		// s, TitleScreen_2 by 3.4 s and TI_LAB by 3.6 s.
		Play("click", "wait 0.1");
		Assert.Contains("iTween: Move Light on NewGameLight\niTween: Change Color on NewGameLight", Output);
		Assert.DoesNotContain("Fade Out on", Output);
		Play("wait 1.5");
		Assert.Contains("iTween: Fade Out on TitleCamera", Output);
		Play("wait 1.8");
		Assert.Equal("TitleScreen_2", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("TI_LAB", Application.loadedLevelName);
		Assert.Equal(1, Manager.scene);
		Assert.Equal(GameManager.GameState.InGame, Manager.gameState);
		Assert.Equal(3, Manager.artifactCount);
		Assert.Equal(3, Manager.enemyCount);
	}

	[Fact]
	public void CreditsClickShowsTheCreditsAndEscapeTurnsBack()
	{
		Play("mouse 640 360", "click");
		Assert.Contains("iTween: CreditScreen on TitleCamera", Output);
		Assert.True(Manager.creditScreen);

		Play("key Escape");
		// Splitting on a marker and subtracting one counts its occurrences; the first Escape adds
		// the second CreditScreen tween, and the second Escape, with credits already closed, adds
		// none.
		Assert.Equal(2, Output.Split("iTween: CreditScreen").Length - 1);
		Assert.False(Manager.creditScreen);
		Play("key Escape");
		Assert.Equal(2, Output.Split("iTween: CreditScreen").Length - 1);
	}

	[Fact]
	public void ExitQuitsAndEndsTheSessionInTheMetricsLog()
	{
		Play("mouse 827 360", "click", "wait 0.1");
		Assert.True(Engine.quit);
		Assert.EndsWith("---End of current player session---\n\t\t\t\n", Metrics());
	}
}
