/*
 * Drives the game with scripted input strings and checks how each kind of enemy reacts: the
 * waypoint robot's patrol, sighting, chase, hit and neutralization, then the path robot, the
 * turret and the touch enemy. Each test starts from PastIntro and advances time in "wait" steps.
 * It then inspects components found by object name, the robot's private state read by reflection,
 * and the captured Output log. The helpers at the top share these lookups, and WaitUntil polls
 * until a condition holds or the test fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Found = PlayerState.PlayerFoundState;
using Robot = NavMeshAgentDestination.RobotState;

public class RobotTests : GameTest
{
	/// <summary>
	/// These properties run a fresh Find on every read, so Flo always gives the current health;
	/// tests copy it into a local before waiting so they can compare against it later.
	/// </summary>
	static NavMeshAgentDestination First { get { return Find<NavMeshAgentDestination>("FirstRobot"); } }
	static PlayerState Player { get { return Find<PlayerState>("Player"); } }
	static float Flo { get { return Find<PlayerHealth>("Player").health; } }

	static Robot State(NavMeshAgentDestination robot)
	{
		// Reads the private instance field "state" by reflection; if that field is renamed,
		// GetField returns null and the call throws.
		return (Robot)typeof(NavMeshAgentDestination).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(robot);
	}

	static float Apart(Component a, Component b) { return Vector3.Distance(a.transform.position, b.transform.position); }

	void WaitUntil(Func<bool> done)
	{
		// Polls for up to 300 steps of 0.02 s, about 6 s of game time, and stops early once done
		// is true; the final assert re-checks so that a timeout fails the test.
		for (int frame = 0; frame < 300 && !done(); frame++) Play("wait 0.02");
		Assert.True(done());
	}

	[Fact]
	public void PatrolWalksTheWaypointsInOrderLoopingTheWalkCycleWithAStepEveryHalfSecond()
	{
		PastIntro();
		NavMeshAgentDestination robot = First;
		var order = new List<int>();
		var steps = new List<float>();
		// 250 frames of 0.02 s give about 5 s of patrol to sample.
		for (int frame = 0; frame < 250; frame++)
		{
			Play("wait 0.02");
			// heading is the index of the waypoint whose position exactly equals the agent's
			// destination, or -1 if none does.
			int heading = robot.Waypoint.FindIndex(w => w.position == robot.GetComponent<NavMeshAgent>().destination);
			if (order.Count > 0 && order[^1] != heading) // switched on reaching the last one
				Assert.True(Vector3.Distance(robot.transform.position, robot.Waypoint[order[^1]].position) < 1);
			// Records an index only when it changes, so order lists the targets in sequence
			// without repeats.
			if (order.Count == 0 || order[^1] != heading) order.Add(heading);
			Assert.True(robot.animation.IsPlaying("EnemyRobot_Walk_Cycle"));
			// Each frame where the footstep component is Ready adds a timestamp, so steps holds
			// the times at which steps play.
			if (robot.GetComponent<RobotFootstep>().playState == RobotFootstep.PlaySoundState.Ready) steps.Add(Time.time);
		}
		Assert.True(order.Count > 6);
		// Each target must be the previous one plus one, modulo 3, as in 0,1,2,0; this proves the
		// robot loops over three waypoints in order.
		for (int i = 1; i < order.Count; i++) Assert.Equal((order[i - 1] + 1) % 3, order[i]);
		// Each step waits 0.5 s; the next frame plays it and starts the next wait.
		Assert.True(steps.Count > 8);
		// Zip pairs each time with the one before it; a 0.5 s wait plus one 0.02 s frame gives
		// 0.52, checked to two decimals.
		Assert.All(steps.Skip(1).Zip(steps, (b, a) => b - a), gap => Assert.Equal(0.52, gap, 2));
		// Every transition clip must run at twice the speed of its cycle: Normal_ transitions
		// compare against EnemyRobot_Walk_Cycle, and Alert_ transitions against
		// EnemyRobot_Walk_Alert_Cycle.
		Assert.All(new[] { "Normal_", "Alert_" }, walk => Assert.All(new[] { "Start", "End" }, end => Assert.Equal(
			2 * robot.animation["EnemyRobot_Walk_" + (walk == "Alert_" ? walk : "") + "Cycle"].speed,
			robot.animation["EnemyRobot_Walk_" + walk + "Transition_" + end].speed)));
	}

	[Fact]
	public void ARobotSeesThePlayerAheadWithin5UnitsAndChasesUntilTheyGetAway()
	{
		PastIntro();
		NavMeshAgentDestination robot = First;
		Renderer mark = robot.transform.Find("Exclamation").GetComponent<Renderer>();
		// Up behind it as it heads away to Waypoint 1: within 5 units but out of its sight.
		Play("wait 0.7", "mouse 491 360", "hold W", "wait 4.5", "release W");
		Assert.True(Apart(robot, Player) < 5);
		Assert.Equal(Found.Hidden, Player.playerFoundState);
		Assert.False(mark.enabled);

		// The music source is fetched before the sighting, so the test can see it stop and then
		// start again.
		AudioSource music = GameObject.Find("BGMPlayer").audio;
		Play("wait 1");
		Assert.Contains("Player found!", Output);
		Assert.Equal(Robot.ChasePlayer, State(robot));
		Assert.Equal(Found.Found, Player.playerFoundState);
		Assert.True(mark.enabled);
		Assert.False(music.isPlaying);
		WaitUntil(() => music.isPlaying); // a second after it found the player

		// Backing off for 3 s puts the player beyond 5 units, which must end the chase and restore
		// patrol, the hidden state, the hidden mark and silence.
		Play("hold S", "wait 3", "release S");
		Assert.True(Apart(robot, Player) > 5);
		Assert.Equal(Robot.Patrolling, State(robot));
		Assert.Equal(Found.Hidden, Player.playerFoundState);
		Assert.False(mark.enabled);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void ARobotWithin1UnitHitsPushesAndShakesThePlayerWhoStopsShortAndIsHiddenAgain()
	{
		PastIntro();
		// Straight into its sight; then stand still while it comes.
		Play("mouse 491 360", "hold W", "wait 4.3", "release W");
		Assert.Equal(Found.Found, Player.playerFoundState);
		PlayerAttacked hit = Find<PlayerAttacked>("Player");
		NoiseEffect noise = Find<NoiseEffect>("Player Camera");
		float flo = Flo;
		// Once pushedBack is set, the test captures the player's position and the robot's forward
		// so the push direction can be compared later.
		WaitUntil(() => hit.pushedBack);
		Vector3 from = hit.transform.position, push = First.transform.forward;
		Assert.InRange(Apart(First, hit), 0.9f, 1f);
		// The hit costs 0.3 health, and the stopped-short branch costs another 0.1, for 0.4 in
		// all.
		Assert.Equal(flo - 0.3f, Flo, 3);
		Assert.Contains("iTween: Camera Shake Small on Player", Output);
		Assert.True(noise.enabled);
		Assert.Equal(0.1f, noise.grainIntensityMin); // high: the grain it started with
		Assert.Equal(PlayerState.PlayerStateEnum.BeingAttacked, Player.playerState);

		// The stand-in CharacterMotor slows the 10 units/s push each frame, so the first 0.1 s
		// sample finds it under minLastDistance: always the stopped-short branch.
		Play("wait 0.2");
		Assert.Contains("iTween: Camera Shake Large on Player", Output);
		Assert.Equal(flo - 0.4f, Flo, 3);
		// Movement since the hit must lie within 1 degree of the robot's forward, showing the
		// player was pushed along it.
		Assert.True(Vector3.Angle(hit.transform.position - from, push) < 1);
		Assert.Equal(PlayerState.PlayerStateEnum.Standing, Player.playerState);
		Assert.Equal(Found.Hidden, Player.playerFoundState);
		Play("wait 1.8");
		Assert.True(noise.grainIntensityMin < 0.1f); // fallen back
	}

	[Fact]
	public void EOnACoreStopsTheRobotItsFloOrbRefillsThePlayerAndItDies3SecondsLater()
	{
		PastIntro();
		NavMeshAgentDestination robot = First;
		// Wait out of its sight, south of Waypoint 1; when it turns north, run up behind it.
		Play("mouse 522 360", "hold W", "wait 4.1", "release W", "mouse 453 360");
		// Waits until the agent targets Waypoint[2], which marks the turn after which the player
		// can come up from behind.
		WaitUntil(() => robot.GetComponent<NavMeshAgent>().destination == robot.Waypoint[2].position);
		// Sprinting for 0.7 s closes the gap, and E strikes the core.
		Play("hold LeftShift", "hold W", "wait 0.7", "key E", "release W", "release LeftShift");
		Assert.Contains("Hit CORE!", Output);
		Assert.Equal(Robot.GettingAttacked, State(robot));
		Assert.Equal(Found.Hidden, Player.playerFoundState);
		GameObject orb = GameObject.Find("FLO(Clone)");
		// The orb must spawn within 0.1 units of the robot's Core child.
		Assert.True(Apart(orb.transform, robot.transform.Find("Core")) < 0.1f);
		Vector3 at = robot.transform.position;
		float flo = Flo, far = Apart(orb.transform, Player);
		// Health must be under 0.8 at this point, so the later refill to exactly 1 shows.
		Assert.True(flo < 0.8f);

		Play("wait 1");
		Assert.True(Apart(orb.transform, Player) < far);
		// The robot must stay exactly where it was hit while it is GettingAttacked.
		Assert.Equal(at, robot.transform.position);
		Play("wait 1.9");
		// At 2.9 s after the hit the robot still counts as not neutralized; by 3.1 s it is
		// destroyed and the count is 1, which brackets the 3 s delay.
		Assert.Equal(Robot.GettingAttacked, State(robot));
		Assert.Equal(0, Manager.enemyNeutralized);
		Play("wait 0.2");
		Assert.Null(GameObject.Find("FirstRobot"));
		Assert.Equal(1, Manager.enemyNeutralized);
		Assert.Null(GameObject.Find("FLO(Clone)"));
		Play("wait 4");
		Assert.Equal(1f, Flo);
	}

	[Fact]
	public void ThePathRobotWalksBetweenItsWaypointsAndHeadsForAFoundPlayer()
	{
		PastIntro();
		SimpleAI robot = Find<SimpleAI>("PathRobot");
		Vector3[] waypoints = { GameObject.Find("Waypoint_1").transform.position, GameObject.Find("Waypoint_2").transform.position };
		var reached = new List<int>();
		Vector3 target = robot.targetPosition;
		int swaps = 0;
		for (int frame = 0; frame < 500; frame++)
		{
			Play("wait 0.02");
			// near is the index of a waypoint within nextWaypointDistance of the robot, or -1
			// while it is between them.
			int near = Array.FindIndex(waypoints, w => Vector3.Distance(robot.transform.position, w) < robot.nextWaypointDistance);
			if (near >= 0 && (reached.Count == 0 || reached[^1] != near)) reached.Add(near);
			// Counts every change of targetPosition, so extra retargeting would push swaps past 4.
			if (robot.targetPosition != target) { swaps++; target = robot.targetPosition; }
		}
		// It reached Waypoint_1 during the intro: now Waypoint_2, back, and again; each path's end
		// turns it to the other waypoint once.
		Assert.Equal(new[] { 1, 0, 1, 0 }, reached);
		Assert.Equal(4, swaps);

		Play("mouse 491 360", "hold W");
		WaitUntil(() => Player.playerFoundState == Found.Found);
		// After the player is found, the robot's movement is sampled over 0.2 s; it must target
		// the player's exact position and move toward it within 1 degree.
		Play("release W", "wait 0.6");
		Vector3 from = robot.transform.position;
		Play("wait 0.2");
		Assert.Equal(Player.transform.position, robot.targetPosition);
		Assert.True(Vector3.Angle(robot.transform.position - from, Player.transform.position - from) < 1);
	}

	[Fact]
	public void TheTurretShootsAtThePlayerEveryHalfSecond()
	{
		PastIntro();
		Play("hold W", "wait 1", "release W", "wait 0.5"); // somewhere new, standing
		ShootAtPlayer turret = Find<ShootAtPlayer>("Turret");
		// Shots already present are counted first, so the shots fired during the wait are taken as
		// the rest.
		int before = Shots().Length;
		Play("wait 2.6");
		Rigidbody[] shots = Shots().Skip(before).ToArray();
		// 0.5 s apart, plus the frame that starts the next wait: 5 in 2.6 s.
		Assert.Equal(5, shots.Length);
		// The expected velocity is the raw turret-to-player offset times speed, not normalized, so
		// a farther player gets a faster shot.
		Assert.All(shots, shot => Assert.Equal((Player.transform.position - turret.transform.position) * turret.speed, shot.velocity));
	}

	static Rigidbody[] Shots()
	{
		// Instantiated copies of an object named Shot carry the name "Shot(Clone)", which is what
		// this filter matches.
		return UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(body => body.name == "Shot(Clone)").ToArray();
	}

	[Fact]
	public void TouchingTheEnemyRefillsTheFloAndSendsItAway()
	{
		PastIntro();
		Play("mouse 273 360", "hold W", "wait 0.8"); // left, toward the Enemy at (-6, 0, 0)
		// After 0.8 s of walking, health must be below 0.96, so the refill to 1 shows.
		Assert.True(Flo < 0.96f);
		Play("wait 0.3", "release W");
		Assert.Equal(1f, Flo, 2);
		// Touching the enemy must move it to (99, 99, 99), out of play.
		Assert.Equal(new Vector3(99, 99, 99), GameObject.Find("Enemy").transform.position);
	}
}
