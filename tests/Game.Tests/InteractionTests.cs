/*
 * Each test starts a game past its intro, walks the player up the corridor at 5 units a second,
 * presses E on one object and checks the resulting animations, tags, positions, counters and
 * on-screen text. Shown reads the engine's screen record, and Count counts a phrase in a text.
 */
using UnityEngine;
using Xunit;

/// <summary>What E does to the things along the lab's corridor, and what the crosshair shows on them.</summary>
public class InteractionTests : GameTest
{
	static string Shown() { return Engine.Screen(); }

	/// <summary>
	/// Splitting yields one more piece than there are matches: "a FLO b FLO" split on "FLO" gives
	/// three pieces, so the count is 2.
	/// </summary>
	static int Count(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void ChargerGivesAnOrbThatRestoresTheFloThenClosesAndOpensAgain()
	{
		PastIntro();
		Walk(3.8f);
		Animation charger = Find<Animation>("Charger");
		Play("key E");
		Assert.True(charger.IsPlaying("Opening_Latch"));
		GameObject orb = GameObject.Find("FLO(Clone)");
		Assert.Equal(GameObject.Find("OrbSpawnPosition").transform.position, orb.transform.position);
		// The orb turns into a Pickup between 2.18 and 2.22 seconds after the charger opens; the
		// two waits bracket that moment.
		Play("wait 2.18");
		Assert.Equal("Untagged", orb.tag);
		Play("wait 0.04");
		Assert.Equal("Pickup", orb.tag);

		Play("key E", "wait 2");
		Assert.InRange(orb.transform.position.z, 4f, 5f); // about halfway to the camera at z 3.85
		Play("wait 2.5");
		// The stub's == treats a destroyed object as null, so this passes once the orb is removed,
		// though the test still holds the reference.
		Assert.True(orb == null);
		Assert.True(charger.IsPlaying("Closing_Latch"));
		Play("wait 1");
		Assert.Equal(1, Find<PlayerHealth>("Player").health);
		Assert.Contains("FLO RECHARGED\nCHECKING STATUS...\nWARNING!! FLO TANK RUPTURED!", Shown());

		Play("key E");
		Assert.True(charger.IsPlaying("Opening_Latch"));
		Play("wait 2.3", "key E", "wait 5");
		Assert.Equal(1, Count(Shown(), "FLO RECHARGED"));
		Play("quit"); // the game's time starts when the lab loads
		Assert.Contains(">>>ChargerStation Consumption\n\nCharger_1\t1\t95\t0:14\n\nCharger_1\t2\t100\t0:22", Metrics());
	}

	[Fact]
	public void ArtifactFliesInAndCountsAsFound()
	{
		PastIntro();
		Walk(8);
		GameObject artifact = GameObject.Find("Artifact");
		Play("key E", "wait 2");
		Assert.InRange(artifact.transform.position.z, 8.5f, 9.5f);
		Assert.InRange(artifact.GetComponent<Renderer>().material.color.a, 0.4f, 0.6f); // fading out on the way
		// The count stays at 0 while the artifact is in flight and rises only when it arrives and
		// is removed.
		Assert.Equal(0, Manager.artifactFound);
		Play("wait 2");
		Assert.True(artifact == null);
		Assert.Equal(1, Manager.artifactFound);
		Assert.Contains("ARTIFACT FOUND", Shown());
	}

	[Fact]
	public void CrateSlidesIntoTheHandAndDropsOnTheNextE()
	{
		PastIntro();
		Walk(12);
		GameObject crate = GameObject.Find("Crate");
		Play("key E");
		Assert.NotNull(crate.GetComponent<Holdable>());
		Assert.Same(GameObject.Find("P_RightHand").transform, crate.transform.parent);
		Assert.False(crate.rigidbody.useGravity);
		Play("wait 0.3");
		// At 0.3 s the crate has not yet passed -0.9, and by 0.4 s it sits at -1 to three
		// decimals, so the slide ends between the two.
		Assert.True(crate.transform.position.x > -0.9f); // from x 0 to the hand's left at -1
		Play("wait 0.1");
		Assert.Equal(-1, crate.transform.position.x, 3);

		Play("key E");
		Assert.Null(crate.transform.parent);
		Assert.True(crate.rigidbody.useGravity);

		// Turned 28 degrees left to the dropped crate: it slides to the turned hand's left.
		Vector3 dropped = crate.transform.position;
		Play("mouse 397 360", "key E", "wait 0.4");
		// The dropped spot minus the hand's right vector is one unit to the hand's left, matched
		// to three decimals.
		Assert.Equal(0, Vector3.Distance(dropped - GameObject.Find("P_RightHand").transform.right, crate.transform.position), 3);
	}

	[Fact]
	public void CrosshairShowsWhatIsWithinReach()
	{
		PastIntro();
		Assert.Contains("texture: neutral", Shown());
		Walk(3.8f);
		Assert.Contains("texture: helpful", Shown());
		Walk(4.2f);
		Assert.Contains("texture: helpful", Shown());
		Walk(15.5f);
		Play("mouse 633 360");
		Walk(5);
		// FirstRobot sees the player and comes at them; after its blow it turns away, showing the core on its back.
		Play("wait 0.8");
		Assert.Contains("texture: hostile", Shown());
		// EndsWith checks only the last line printed, so the most recent report names FirstRobot,
		// and half a second later the Core.
		Assert.EndsWith("In front of you: FirstRobot\n", Output);
		Play("wait 0.5");
		Assert.Contains("texture: hostile", Shown());
		Assert.EndsWith("In front of you: Core\n", Output);
	}

	[Fact]
	public void GateSwitchOpensTheGateOnce()
	{
		PastIntro();
		Walk(16);
		Animation gate = Find<Animation>("TutorialLabConnectGate");
		Play("key E");
		Assert.True(gate.IsPlaying("gateway_opening"));
		Play("wait 1.1", "key E");
		// The opening finished within 1.1 s, and the second E started nothing.
		Assert.False(gate.isPlaying);
	}

	[Fact]
	public void LabDoorOpensWhileThePlayerIsInItsTrigger()
	{
		PastIntro();
		Animation door = Find<Animation>("Door");
		Walk(33.5f);
		Assert.True(door.IsPlaying("gateway_opening"));
		Play("wait 2.6");
		Assert.Contains("LAMBDA 0\nBASIC TUNING COMPLETE\nTESTING PROTOCOLS COMMENCING...", Shown());
		Walk(3);
		Assert.True(door.IsPlaying("gateway_closing"));
		// Backing off for 0.6 s brings the player 3 units back into the trigger, and the door
		// opens again; the log message still appears only once.
		Play("wait 1", "hold S", "wait 0.6", "release S", "wait 0.2");
		Assert.True(door.IsPlaying("gateway_opening"));
		Play("wait 2.4");
		Assert.Equal(1, Count(Shown(), "BASIC TUNING COMPLETE"));
	}
}
