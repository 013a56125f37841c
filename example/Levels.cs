/*
 * Builds the game's two levels in code. Register hands the engine one builder per level name, and
 * that builder runs when its level loads. Each builder creates objects through Make, which puts
 * every object at y = 0 and sets its tag and parent, then adds components and fills their
 * inspector fields. Small helpers share the repeated wiring: colliders one unit tall, tween
 * events, blank textures and clips loaded by path. Title places the menu before a camera that
 * faces +z. Lab builds the player at the origin, then the corridor objects at rising z, with
 * robots and route triggers coming from Robot and Route.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// The two levels, built in code with the objects, names, tags, components and inspector values
/// that the scripts look up. The world is flat: everything stands at y = 0.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Other code loads levels by these exact names: Program loads "TitleScreen_2" first, Manager
	/// points TitleScreenName back to it, and both fades name "TI_LAB". AddLevel appends, so the
	/// title is level 0 and the lab is level 1.
	/// </summary>
	public static void Register()
	{
		Engine.AddLevel("TitleScreen_2", Title);
		Engine.AddLevel("TI_LAB", Lab);
	}

	/// <summary>
	/// The parent is set before the position, so x and z are world coordinates, not offsets from
	/// the parent. Make("Core", 9, 31.7f, robot) puts the core at (9, 0, 31.7) wherever the robot
	/// stands.
	/// </summary>
	static GameObject Make(string name, float x, float z, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static void Events(GameObject go, params string[] names)
	{
		foreach (string name in names) go.AddComponent<iTweenEvent>().tweenName = name;
	}

	/// <summary>
	/// Every box is one unit tall and centred on its object, and x and z give its full extent.
	/// Box(go, 4, 2, true) at z = 34 spans z 33 to 35. Returning the collider lets callers chain
	/// back to its gameObject.
	/// </summary>
	static BoxCollider Box(GameObject go, float x, float z, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, 1, z);
		box.isTrigger = trigger;
		return box;
	}

	static Texture2D Blank(string name) { return new Texture2D(20, 20) { name = name }; }

	static AudioClip Clip(string name) { return (AudioClip)Resources.Load(name); }

	/// <summary>
	/// Loads clips numbered 0 to count - 1. Clips("Voice/AI", 5) loads "Voice/AI0" through
	/// "Voice/AI4", and a count of 0 gives an empty list.
	/// </summary>
	static List<AudioClip> Clips(string name, int count)
	{
		var clips = new List<AudioClip>();
		for (int i = 0; i < count; i++) clips.Add(Clip(name + i));
		return clips;
	}

	static void Manager()
	{
		GameManager manager = Make("GameManager", 0, 0).AddComponent<GameManager>();
		manager.myCursor = Blank("myCursor");
		manager.litCursor = Blank("litCursor");
		// One GUIStyle object backs all five style fields, so a change made through any one of
		// them shows in the others.
		manager.textStyle = manager.buttonStyle = manager.sliderStyle = manager.thumbStyle = manager.nameStyle = new GUIStyle();
		manager.TitleScreenName = "TitleScreen_2";
	}

	static GameObject Particles(string name, GameObject parent = null)
	{
		GameObject go = Make(name, 0, 0, parent);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleSystemRenderer>();
		return go;
	}

	/// <summary>The title: New Game, Credits and Exit stand side by side 10 units before the camera.</summary>
	static void Title()
	{
		Manager();
		GameObject camera = Make("TitleCamera", 0, 0, null, "MainCamera");
		camera.AddComponent<Camera>();
		CameraFade fade = camera.AddComponent<CameraFade>();
		fade.TitleCamera = camera;
		fade.nextScene = "TI_LAB";
		camera.AddComponent<AudioSource>();
		Events(camera, "Fade In", "Fade Out", "Fade Out Quick", "CreditScreen");
		fade.brightLightParticle = Particles("BrightLight Particle");

		GameObject light = Make("NewGameLight", 0, 8);
		light.AddComponent<Light>();
		Events(light, "Move Light", "Change Color");
		Make("MouseLight", 0, 0).AddComponent<Light>().gameObject.AddComponent<MouseControlledLight>();
		Make("SparkleParticles", 0, 10).AddComponent<ParticleEmitter>();
		Make("SparkleParticlesSecondary", 0, 10).AddComponent<ParticleEmitter>();

		// Each item clears the cursor flag while the pointer is on another one, so New Game, built
		// last, updates last and keeps the flag it sets.
		Exit exit = MenuItem("Exit", 3).AddComponent<Exit>();
		exit.ExitTextMat = exit.renderer.material;
		Credit credits = MenuItem("Credits", 0).AddComponent<Credit>();
		credits.NewGameTextMat = credits.renderer.material;
		credits.NewGameLight = light;
		// With the camera facing +z, New Game sits on the left at x = -3, Credits in the middle
		// and Exit on the right. The 2.4-wide boxes leave a 0.6 gap between neighbours.
		Mouse newGame = MenuItem("New Game", -3).AddComponent<Mouse>();
		newGame.NewGameTextMat = newGame.renderer.material;
		newGame.NewGameLight = light;
	}

	static GameObject MenuItem(string name, float x)
	{
		GameObject item = Make(name, x, 10);
		Box(item, 2.4f, 0.2f);
		item.AddComponent<Renderer>();
		item.AddComponent<TitleSound>();
		return item;
	}

	/// <summary>
	/// The lab: the player spawns at the origin facing +z, down a corridor that meets, in order, the
	/// charger, the artifact, the crate, the gate switch, the checkpoint, the route triggers, the lab
	/// door, the end trigger and the tower exit. The rest stands off the corridor.
	/// </summary>
	static void Lab()
	{
		// Find gives null unless a GameManager is live, for example one kept through the load from
		// the title. This way the lab still gets a manager when it is loaded first.
		if (GameObject.Find("GameManager") == null) Manager();
		GameObject spawn = Make("SpawnPoint", 0, 0);

		GameObject player = Make("Player", 0, 0, null, "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		// The player's MouseLook turns only sideways, and the camera's own MouseLook turns only up
		// and down. So the body yaws while the child camera alone tilts.
		player.AddComponent<MouseLook>().sensitivityY = 0;
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerState>();
		player.AddComponent<PlayerHealth>();
		player.AddComponent<PlayerAttacked>();
		player.AddComponent<P_Raycast>();
		player.AddComponent<PickUpObject>();
		player.AddComponent<ChargerClick>();
		player.AddComponent<FootstepSFX>();
		player.AddComponent<ReplenishHealth>();
		Events(player, "Death", "Camera Shake Small", "Camera Shake Large");

		// As the player's child, the camera moves and turns with it. Positions given to Make here
		// equal offsets only because the player stands at the origin, unrotated. For example, User
		// Hand's (0.3, 0, 0.5) is half a unit ahead of the player and 0.3 to its right.
		GameObject camera = Make("Player Camera", 0, 0, player, "MainCamera");
		camera.AddComponent<Camera>();
		CameraFade fade = camera.AddComponent<CameraFade>();
		fade.TitleCamera = camera;
		fade.nextScene = "TI_LAB";
		fade.brightLightParticle = Particles("BrightLight Particle");
		camera.AddComponent<NoiseEffect>().enabled = false;
		camera.AddComponent<Vignetting>();
		camera.AddComponent<MouseLook>().sensitivityX = 0;
		camera.AddComponent<AudioSource>();
		Events(camera, "Fade In", "Fade Out", "Fade Out Quick", "CameraRotateDown", "Shake Small", "CameraRotateNormal");
		Events(Make("User Hand", 0.3f, 0.5f, camera), "RotateUp");
		GameObject.Find("User Hand").AddComponent<PlayerHandRotation>();
		Make("P_RightHand", 0.5f, 0.6f, camera);
		Make("PlayerLight", 0, 0, camera).AddComponent<Light>();
		Make("PlayerFlashLight", 0, 0, camera).AddComponent<Light>();
		GameObject pointLight = Make("PointLight", 0, 0);
		GameObject trailingLight = Make("TrailingLight", 0, 0, pointLight);
		trailingLight.AddComponent<Light>();
		trailingLight.AddComponent<TrailingLightBehavior>();
		Engine.Prefab(pointLight);
		Make("TrailEmitter", 0, 0, camera).AddComponent<SpawnTrailLight>().pointLight = pointLight;

		SceneManager scene = Make("SceneManager", 0, 0).AddComponent<SceneManager>();
		scene.InitialSpawnPos = spawn.transform;
		scene.CrashSound1 = Clip("SFXs/Crash1");
		scene.CrashSound2 = Clip("SFXs/Crash2");
		scene.AIVoiceClips = Clips("Voice/AI", 5);
		scene.JuddVoiceClips = Clips("Voice/Judd", 7);
		scene.ScientistVoiceClips = Clips("Voice/Scientist", 3);

		Make("GUILight", 0, 0).AddComponent<TextMesh>().gameObject.AddComponent<LightText>();
		Make("HealthParticle", 0, 0).AddComponent<ParticleSystem>();
		Make("MessageLog", 0, 0).AddComponent<GUIText>().gameObject.AddComponent<TextAnimation>();
		Make("Run Particle", 0, 0).AddComponent<ParticleSystem>();
		Make("SparkleParticlesSecondary", 0, 0).AddComponent<ParticleEmitter>();
		Make("Hit Sparks", 0, 0).AddComponent<ParticleEmitter>();
		CrossHairGUI crosshair = Make("Crosshair", 0, 0).AddComponent<GUIText>().gameObject.AddComponent<CrossHairGUI>();
		crosshair.neutral = Blank("neutral");
		crosshair.helpful = Blank("helpful");
		crosshair.hostile = Blank("hostile");
		Make("BGMPlayer", 0, 0).AddComponent<AudioSource>();

		// There is one FLO template: the charger's orb and every robot's core pickup all refer to
		// this same object.
		GameObject flo = Make("FLO", 0, 0);
		Box(flo, 0.5f, 0.5f);
		flo.AddComponent<Renderer>();
		flo.AddComponent<Pickable>();
		Engine.Prefab(flo);

		GameObject charger = Make("Charger", 0, 6);
		charger.AddComponent<Animation>();
		Make("OrbSpawnPosition", 0, 5.2f, Make("Keypad", 0, 6, charger));
		// The Charger tag, the collider and the ChargerAnimation all sit on the button, not on the
		// Charger root, which holds only the Animation.
		GameObject button = Make("ChargerButton", 0, 6, charger, "Charger");
		Box(button, 1, 1);
		button.AddComponent<AudioSource>();
		ChargerAnimation chargerAnimation = button.AddComponent<ChargerAnimation>();
		chargerAnimation.orb = flo;
		chargerAnimation.chargerName = "Charger_1";
		chargerAnimation.chargerID = 1;

		// Order along the corridor by z: charger 6, artifact 10, crate 14, gate switch 18,
		// checkpoint 22, routes 28, door trigger 34, door 35, end trigger 40, tower exit 44.
		GameObject artifact = Make("Artifact", 0, 10, null, "Pickup");
		Box(artifact, 0.5f, 0.5f);
		artifact.AddComponent<Renderer>();
		Box(Make("Crate", 0, 14, null, "Holdable"), 1, 1).gameObject.AddComponent<Rigidbody>();
		Box(Make("GateSwitch", 0, 18, null, "Gate"), 0.5f, 0.5f).gameObject.AddComponent<GateAnimation>();
		Make("TutorialLabConnectGate", 4, 18).AddComponent<Animation>();

		GameObject checkPoint = Make("CheckPoint", 0, 22);
		// The trigger is 4 wide and 1 deep, spanning z 21.5 to 22.5. CheckPointPos stands just
		// past it at z = 23 and, as its child, moves with it.
		Box(checkPoint, 4, 1, true);
		checkPoint.AddComponent<CheckPointTrigger>().checkPointPos = Make("CheckPointPos", 0, 23, checkPoint).transform;
		Make("CheckPointLight", 2, 22).AddComponent<Light>().range = 4;
		GameObject.Find("CheckPointLight").AddComponent<CheckPointLight>();
		Make("TutorialLevel", -20, 10);

		// All three route triggers lie across z = 28. CENTER spans x -2 to 2, SIDE spans x -5 to
		// -3 and LOWER spans x 3 to 5, leaving a one-unit gap on each side of CENTER. Each route
		// gets the robot built for it, while FirstRobot at z = 24 has no route.
		Route("CENTER", 0, 4).robot = Robot("CenterRobot", 9, 32, flo);
		Route("SIDE", -4, 2).robot = Robot("NorthRobot", -9, 32, flo);
		Route("LOWER", 4, 2).robot = Robot("LowerRobot", 9, 40, flo);
		Robot("FirstRobot", 9, 24, flo);

		GameObject door = Make("Door", 0, 35);
		door.AddComponent<Animation>();
		door.AddComponent<AudioSource>();
		GameObject doorTrigger = Make("DoorTrigger", 0, 34);
		Box(doorTrigger, 4, 2, true);
		DoorTrigger doorScript = doorTrigger.AddComponent<DoorTrigger>();
		doorScript.Door = door;
		doorScript.doorLock = Clip("SFXs/Door_Lock");
		doorScript.doorOpening = Clip("SFXs/Door_Opening");
		Box(Make("EndGameTrigger", 0, 40), 4, 2, true).gameObject.AddComponent<EndGameTrigger>();
		GameObject towerExit = Make("TowerExitTrigger", 0, 44);
		Box(towerExit, 4, 2, true).enabled = false;
		towerExit.AddComponent<GoalChecks>();

		Box(Make("Enemy", -6, 0), 1, 1);
		GameObject shot = Make("Shot", 0, 0);
		shot.AddComponent<Rigidbody>();
		Engine.Prefab(shot);
		ShootAtPlayer turret = Make("Turret", -10, -10).AddComponent<ShootAtPlayer>();
		turret.isEnabled = true;
		turret.shot = shot;
		Make("Waypoint_1", 10, -20);
		Make("Waypoint_2", 20, -20);
		GameObject seeker = Make("PathRobot", 10, -10, null, "Enemy");
		seeker.AddComponent<CharacterController>();
		seeker.AddComponent<Seeker>();
		seeker.AddComponent<SimpleAI>();
	}

	static RouteCheckPoint Route(string route, float x, float width)
	{
		GameObject trigger = Make(route, x, 28);
		Box(trigger, width, 1, true);
		RouteCheckPoint checkPoint = trigger.AddComponent<RouteCheckPoint>();
		checkPoint.routeName = route;
		return checkPoint;
	}

	/// <summary>A patrolling robot with three waypoints beside it; its own colliders hold its origin.</summary>
	static GameObject Robot(string name, float x, float z, GameObject flo)
	{
		GameObject robot = Make(name, x, z, null, "Enemy");
		Box(robot, 1, 1);
		robot.AddComponent<NavMeshAgent>();
		NavMeshAgentDestination patrol = robot.AddComponent<NavMeshAgentDestination>();
		patrol.Waypoint = new List<Transform>();
		// side pushes the patrol away from the corridor. CenterRobot at (9, 32) gets waypoints (9,
		// 30), (12, 30) and (12, 34). NorthRobot at (-9, 32) gets (-9, 30), (-12, 30) and (-12,
		// 34). At x = 0, side would be -3.
		float side = x > 0 ? 3 : -3;
		patrol.Waypoint.Add(Make(name + " Waypoint 0", x, z - 2).transform);
		patrol.Waypoint.Add(Make(name + " Waypoint 1", x + side, z - 2).transform);
		patrol.Waypoint.Add(Make(name + " Waypoint 2", x + side, z + 2).transform);
		patrol.myFLOParticle = Particles("FLO Particle", robot);
		robot.AddComponent<AIFoV>();
		robot.AddComponent<Animation>();
		robot.AddComponent<AnimationSpeed>();
		robot.AddComponent<AudioSource>();
		robot.AddComponent<RobotFootstep>();
		// The core's 0.8 box is centred 0.3 toward the spawn, so it spans z - 0.7 to z + 0.1. That
		// makes it jut 0.2 out of the robot's 1-unit box on the spawn side.
		GameObject core = Make("Core", x, z - 0.3f, robot, "EnemyCore");
		Box(core, 0.8f, 0.8f);
		EnemyFLOPickup pickup = core.AddComponent<EnemyFLOPickup>();
		pickup.Robot = robot;
		pickup.FLO = flo;
		Make("Exclamation", x, z, robot).AddComponent<Renderer>().gameObject.AddComponent<Exclamation>();
		return robot;
	}
}
