using UnityEngine;
using Xunit;
using Move = PlayerState.PlayerStateEnum;

/// <summary>Rules the jobs rest on: when running ends, and how the message log takes turns erasing.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void RunningOutlastsShiftUntilThePlayerStopsOrTheFloRunsLow()
	{
		PastIntro();
		PlayerState state = Find<PlayerState>("Player");
		Play("hold W", "hold LeftShift", "wait 0.2", "release LeftShift", "wait 0.5");
		Assert.Equal(Move.Running, state.playerState);
		Play("release W", "wait 0.5");
		Assert.Equal(Move.Standing, state.playerState);

		Play("hold S", "hold LeftShift", "wait 3");
		Assert.Equal(Move.Running, state.playerState);
		Play("wait 5");
		Assert.True(Find<PlayerHealth>("Player").healthLow);
		Assert.Equal(Move.Walking, state.playerState);
	}

	[Fact]
	public void AMessageWhoseTimeRunsOutWhileAnotherIsErasedWaitsItsTurn()
	{
		PastIntro();
		GUIText log = Find<GUIText>("MessageLog");
		Play("wait 3");
		Walk(8);
		Play("key E", "wait 9.5"); // the artifact's 5 s ran out while the boot message was being erased
		Assert.Equal("ARTIFACT FOUND\n", log.text);
		Play("wait 0.7");
		Assert.Equal("", log.text);
		Assert.Equal(2, Output.Split("Erasing 1st message").Length - 1);
	}
}
