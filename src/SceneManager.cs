using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-scene cutscene and checkpoint driver. Persistent state such as the respawn position and
/// story flags lives on GameManager.
/// </summary>
public class SceneManager : MonoBehaviour 
{
	//Game Objects
	public GameObject gameManager;
	public GameObject Player;
	public GameObject PlayerCamera;
	public GameObject myMessageLog;
	public GameObject PlayerHand;
	
	//Cameras
	public CameraFade PlayerCameraScript;
	
	//Transform Variables
	public Transform InitialSpawnPos;
	
	//Audio
	public AudioClip CrashSound1;
	public AudioClip CrashSound2;
	/// <summary>
	/// Clips are read by fixed index: AI 0 and 4, Judd 0, 1, 3, 4, 5, 6, and Scientist 0 to 2.
	/// Shorter lists throw when that cutscene reaches the index.
	/// </summary>
	public List<AudioClip> AIVoiceClips;
	public List<AudioClip> JuddVoiceClips;
	public List<AudioClip> ScientistVoiceClips;
	
	// Use this for initialization
	void Start ()
	{
		if(gameManager == null)				gameManager = GameObject.Find("GameManager");
		if(Player == null)					Player = GameObject.Find("Player");
		if(PlayerCamera == null)			PlayerCamera = GameObject.Find("Player Camera");
		if(PlayerCameraScript == null)		PlayerCameraScript = GameObject.Find("Player Camera").GetComponent<CameraFade>();
		if(PlayerHand == null)				PlayerHand = GameObject.Find("User Hand");
		if(myMessageLog == null)			myMessageLog = GameObject.Find("MessageLog");
		
		if(InitialSpawnPos == null)			Debug.LogError("Set the default respawn Position in SceneManager!");
		
		// Errors are only logged and Start carries on. A missing GameManager then throws on the
		// next line, and a missing InitialSpawnPos throws on a new game.
		if(gameManager == null || Player == null || PlayerCamera == null || PlayerHand == null)
		{  
			Debug.LogError("Not all objects in the SceneManager's script is initialized properly!!");  
		}

		//If this is a new game session
		if(gameManager.GetComponent<GameManager>().newGame == true)
		{
			//Reset the boolean
			gameManager.GetComponent<GameManager>().newGame = false;
			
			//Set the default position for the new game
			gameManager.GetComponent<GameManager>().respawnPosition = InitialSpawnPos.position;
			
			//Start the intro scene
			StartCoroutine(StartIntroScene());
		}
		else
		{
			//Respawn the player in the last respawn position
			Player.transform.position = gameManager.GetComponent<GameManager>().respawnPosition;
			// Respawn path: the player goes back to the last checkpoint with full health, input on
			// and static cleared over 2 s.
			Player.GetComponent<PlayerHealth>().health = 1.0f;
			
			gameManager.GetComponent<GameManager>().enableInput = true;
			PlayerCameraScript.fadeIn();
			PlayerCameraScript.graduallyRemoveStatic(2f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	//------------
	//	COROUTINES  *********************************************************
	//------------
	
	//*************************
	//	INTRO SCENE STUFF
	//*************************
	public IEnumerator StartIntroScene()
	{
		//Waiting for the camera script to be initialized
		yield return new WaitForSeconds(0.2f);
		
		//Audio plays
		Player.GetComponent<PlayerHealth>().disableInputs();
		// Input stays disabled and the screen dark until the end of the intro, about 12.7 s with
		// all clips present.
		PlayerCameraScript.fadeOutQuick();
		
		//First set of audio and voice over cutscene
		if(CrashSound1 == null || CrashSound2 == null)
		{
			Debug.LogError("Crash sounds for the Intro Scene are missing! Cannot be played!");
		}
		else 
		{
			Player.audio.PlayOneShot(CrashSound1);
			yield return new WaitForSeconds(1.0f);
			Player.audio.PlayOneShot(CrashSound2);
			yield return new WaitForSeconds(1.5f);
		}
		//voice overs
		if(JuddVoiceClips[0] == null)
		{
			Debug.LogError("Protagonist voice clips for the Intro Scene are missing! Cannot be played!");
		}
		else 
		{
			Player.audio.PlayOneShot(JuddVoiceClips[0]);
			yield return new WaitForSeconds(4f);
		}
		
		//Start a fade in
		PlayerCameraScript.fadeIn();
		yield return new WaitForSeconds(2f);
		// Unlike JuddVoiceClips[0], this clip is not null-checked.
		Player.audio.PlayOneShot(JuddVoiceClips[1]);
		Debug.Log("Camera faded in");
		
		//complete the removal of graphical artifacts while processing server connection
		PlayerCameraScript.graduallyRemoveStatic(3f);
		yield return new WaitForSeconds(4f);
		
		//Start the boot up script
		string introBootMessage = "SYSTEM ONLINE\nSERVER CONNECTION ESTABLISHED\nCLIENT: LAMBDA PROTOYPE-0\n";
		
		// Runs as its own coroutine, so input is enabled right away rather than after its 3 s
		// delay.
		StartCoroutine(BootMessage(3f, introBootMessage, 10f, AIVoiceClips[0]));
		
		//Enable Player Inputs and the game
		Player.GetComponent<PlayerHealth>().enableInputs();
	}
	
	//*************************
	//	FLO REPLENISH STUFF
	//*************************
	public IEnumerator StartFLOCutscene()
	{
		// These flags are stored on the persistent GameManager so they survive a scene reload
		// after death. Only NewGameBooleansReset clears them.
		gameManager.GetComponent<GameManager>().replenishHealthForFirstTime = true;
		
		string bootMessage = "FLO RECHARGED\nCHECKING STATUS...\nWARNING!! FLO TANK RUPTURED!\n";
		
		StartCoroutine(BootMessage(0.1f, bootMessage, 10f, JuddVoiceClips[3]));
		
		// This wait only delays the end of this coroutine. The message is already scheduled.
		yield return new WaitForSeconds(8f);
	}
	
	//*************************
	//	ENTERING LAB STUFF
	//*************************
	public IEnumerator StartEnteringLabCutscene()
	{
		gameManager.GetComponent<GameManager>().openingTheLabGate = true;
		
		yield return new WaitForSeconds(1f);		//Wait for 1 sec since we are still in fade transition
		string bootMessage = "LAMBDA 0\nBASIC TUNING COMPLETE\nTESTING PROTOCOLS COMMENCING...\n";
		StartCoroutine(BootMessage(0.1f, bootMessage, 10f, JuddVoiceClips[4]));
	}
	
	//*************************
	//	END GAME CUTSCENE STUFF
	//*************************
	public IEnumerator StartEndingCutscene()
	{
		//toggle the boolean
		gameManager.GetComponent<GameManager>().endingScene = true;
		
		//First start the boot up script since the widget is visible now
		string bootMessage = "LAMBDA 0\nTESTING COMPLETED\n";
		// Uses the overload without a clip, so no voice plays with this message.
		StartCoroutine(BootMessage(0.1f, bootMessage, 10f));
		
		//Start the voice over chats between AI and the Scientist
		Player.audio.PlayOneShot(AIVoiceClips[4], 0.5f);
		yield return new WaitForSeconds(3f);
		
		Player.audio.PlayOneShot(ScientistVoiceClips[0], 0.5f);
		yield return new WaitForSeconds(11f);

		Player.audio.PlayOneShot(JuddVoiceClips[5], 0.5f);
		yield return new WaitForSeconds(3f);

		Player.audio.PlayOneShot(ScientistVoiceClips[1]);

		PlayerHand.GetComponent<PlayerHandRotation>().SetUpHand();
		
		// About 23 s after the ending starts, input is taken away for the camera sequence.
		yield return new WaitForSeconds(6f);		
		Player.GetComponent<PlayerHealth>().disableInputs();
		
		//Move the player camera down; focus the eyes on the doorway
		iTweenEvent.GetEvent(PlayerCamera, "CameraRotateDown").Play();
		yield return new WaitForSeconds(0.8f);
		
		//Shake the camera briefly
		iTweenEvent.GetEvent(PlayerCamera, "Shake Small").Play();
		yield return new WaitForSeconds(0.5f);

		//Judd's reaction to the Scientist's death
		Player.audio.PlayOneShot(JuddVoiceClips[6], 0.7f);
		yield return new WaitForSeconds(4f);
		
		//Bring the camera back up to normal
		iTweenEvent.GetEvent(PlayerCamera, "CameraRotateNormal").Play();
		Player.audio.PlayOneShot(ScientistVoiceClips[2]);
		yield return new WaitForSeconds(7f);
		
		//Open Gate Event
		Player.GetComponent<PlayerHealth>().enableInputs();
		// The state is set directly, so the end panel shows without Escape. GameManager.endGame is
		// not changed here.
		gameManager.GetComponent<GameManager>().gameState = GameManager.GameState.EndGame;
		// The scene must contain TowerExitTrigger with a GoalChecks component.
		GameObject towerExit = GameObject.Find("TowerExitTrigger");
		towerExit.GetComponent<GoalChecks>().openGate();
	}
	
	public void setCheckpoint(Transform checkPointPos)
	{
		// Stored on GameManager so it survives the scene reload after death. Start's respawn path
		// reads it.
		gameManager.GetComponent<GameManager>().respawnPosition = checkPointPos.position;
	}
	
	//Getting the current checkpoint position in this script
	public Vector3 getCurrentCheckPoint()
	{
		return gameManager.GetComponent<GameManager>().respawnPosition;
	}

	
	//*************************
	//	MESSAGE LOG
	//*************************
	private IEnumerator BootMessage(float waitTime)
	{
		// All BootMessage overloads wait in scaled time, so pausing holds back the message. This
		// one also fixes its text and uses a 10 s display.
		yield return new WaitForSeconds(waitTime);
		myMessageLog.GetComponent<TextAnimation>().addToList("SERVER CONNECTION ESTABLISHED\nSYSTEM ONLINE\nCLIENT: JFLO-PROTOTYPE LAMBDA-0\n", 10f);		
    }
	
	private IEnumerator BootMessage(float waitTime, string message)
	{
		yield return new WaitForSeconds(waitTime);
		myMessageLog.GetComponent<TextAnimation>().addToList(message, 10f);		
    }
	
	private IEnumerator BootMessage(float waitTime, string message, float displayTime)
	{
		yield return new WaitForSeconds(waitTime);
		myMessageLog.GetComponent<TextAnimation>().addToList(message, displayTime);		
    }
	
	private IEnumerator BootMessage(float waitTime, string message, float displayTime, AudioClip AIVoice)
	{
		yield return new WaitForSeconds(waitTime);
		myMessageLog.GetComponent<TextAnimation>().addToList(message, displayTime);		
		Player.audio.PlayOneShot(AIVoice, 1.0f);
    }
}
