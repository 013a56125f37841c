/*
 * Holds game-wide state that survives scene loads: progress counters, pause and end-game state,
 * the drawn cursor, flags that SceneManager reads, and a metrics log. Awake keeps the first
 * instance and destroys any later one. Start works out from the level name whether this is a
 * gameplay scene, then opens an append writer on Metrics.txt through MetricSetup. Update handles
 * Escape for pausing, the end-game panel and leaving the credit screen, and OnGUI draws the
 * matching full-screen panels. GameFinished and OnApplicationQuit write buffered lines through
 * Log, so the writer has to be open before either of them runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GameManager : MonoBehaviour
{
	//Game Outcome
	public int artifactFound 	= 0;
	public int artifactCount 	= 0;
	public int enemyNeutralized = 0;
	public int enemyCount 		= 0;
	
	//Game State
	public enum GameState {Paused, InGame, TitleScreen, EndGame};
	public GameState gameState;
	public bool endGame			= false;
	
	//Game Stats
	public int playerDeath		= 0;
	
	//Game Object
	public GameObject player	= null;
	
	//Game Time
	public int startTime;
	
	//Pathname
	public string pathTaken;
	
	//Metrics file
	private string savePath;
	private StreamWriter sw;
	private string playTime;
	private List<string> gameLogs;
	private List<string> chargerUsage;
	
	private bool deathRecorded = false;
	private bool northRecorded = false;
	private bool westRecorded = false;
	private bool southRecorded = false;
	public bool loaded = false;
	
	//Cursor
	public Texture2D myCursor;
	public Texture2D litCursor;
	private Vector2 cursorTarget;
	private int cursorHeight;
	private int cursorWidth;
	public bool cursorActive = false;
	
	//Getting Variables from the Scene
	public int scene = 0; 						//0 - If the current is Title Screen;	anything else - Game scenes
	public GameObject Player;
	public GameObject PlayerCamera;
	
	//GUI
	private Rect pauseWindowRect;
	public float mouseSliderValue;
	public GUISkin tiSkin;
	public GUIStyle textStyle;
	public GUIStyle buttonStyle;
	public GUIStyle sliderStyle;
	public GUIStyle thumbStyle;
	public GUIStyle nameStyle;
	
	//For the Title Screen
	public string TitleScreenName;
	public bool creditScreen;
	
	//The scripted camera. Assignment needed:::::::::::
	public GameObject TitleCamera;
	
	//Special Scene Game Props
	public Vector3 respawnPosition = Vector3.zero;				//The respawn position where the player will be spawned if new game is started; comes from the scene manager script
	/// <summary>
	/// SceneManager reads this in its Start: when true it sets it to false, stores the initial
	/// spawn position and starts the intro. Otherwise it respawns the player at respawnPosition.
	/// </summary>
	public bool newGame = true;
	public bool replenishHealthForFirstTime = false;
	public bool openingTheLabGate = false;
	public bool endingScene = false;
	public bool enableInput = true;
				
	// Singleton constructor
	private static GameManager instance; 
	/// <summary>
	/// Returns the registered instance, or creates a GameObject named "GameManager" and adds this
	/// component to it. AddComponent runs Awake on the new component, which also registers it.
	/// </summary>
	public static GameManager Instance
	{
	    get
		{
	        if( instance == null )
			{
	            Debug.LogWarning( "No singleton exists! Creating new one." );
	            GameObject go = new GameObject( "GameManager" );
	            instance = go.AddComponent< GameManager >();
	        }
	        return instance;
	    }
	}
	
	void Start() 
	{
		// Whole seconds since startup, which GameFinished subtracts from the current time to get
		// play time.
		startTime = (int) Time.time;
		playerDeath = 0;
		
		//Cursor Settings
		cursorTarget 	= new Vector2 (20f, 20f);
		cursorHeight 	= 40;
		cursorWidth 	= 40;
		
		//GUI Settings
		pauseWindowRect.height 	= Screen.height;
		pauseWindowRect.width 	= Screen.width;
		pauseWindowRect.x = 0;
		pauseWindowRect.y = 0;
		
		//Determine if the current scene is title screen or not
		if(Application.loadedLevelName == "Intro Level"
			|| Application.loadedLevelName == "TI_LAB"
			|| Application.loadedLevelName == "Beta_TI")
		{ 
			scene = 1;
			gameState = GameState.InGame;
		}
		else 
		{ 
			scene = 0; 
			gameState = GameState.TitleScreen;
		}
		
		MetricSetup();
	}
	
	void MetricSetup() {
		chargerUsage = new List<string>();
		savePath = Application.dataPath + "/Metrics.txt";
		if(!File.Exists(savePath)) {
			// File.Create returns an open stream, and it is closed at once so that AppendText can
			// open the file. Earlier sessions' lines stay in the file.
			File.Create(savePath).Close();
		}
		sw = File.AppendText(savePath);
		gameLogs = new List<string>();
	}
	
	/// <summary>
	/// Buffered until GameFinished writes them under the charger header.
	/// </summary>
	public void AddChargerLog(string log) {
		chargerUsage.Add(log);
	}
	
	public void GameFinished() {
		int min, sec;
		// For example, Time.time 200.7 and startTime 5 give 200 - 5 = 195 s, written as "3:15".
		// Seconds are not zero-padded, so 125 s is written "2:5".
		int timeInSecond = (int) Time.time - startTime;
		min = timeInSecond / 60; //because result will be int
		sec = timeInSecond % 60;
		
		// Each entry starts with "\n" and Log adds a line end, so every item in the file follows a
		// blank line.
		gameLogs.Add("\nPlay Time\t" + min + ":" + sec);
		gameLogs.Add("\nDeaths\t" + playerDeath);
		gameLogs.Add("\nRoute Taken\t" + pathTaken);
		gameLogs.Add("\n>>>ChargerStation Consumption");
		
		foreach(string log in chargerUsage) {
			gameLogs.Add("\n" + log);
		}
		
		Log(gameLogs, sw);
		sw.Flush();
		
		// Clearing stops OnApplicationQuit from writing the same summary a second time.
		gameLogs.Clear();
	}
	
	void OnApplicationQuit() {
		// In a gameplay scene the summary is written first. In every case the end-of-session
		// marker is written, and the writer is then closed, after which it accepts no more writes.
		if(scene == 1) {
			GameFinished();
			gameLogs.Add("---End of current player session---");
			Log(gameLogs, sw);
			sw.Flush();
			gameLogs.Clear();
		}
		else {
			//On Title screen, some data might be logged in OnQuit()
			if(gameLogs.Count > 0) {
				gameLogs.Add("---End of current player session---");
				Log(gameLogs, sw);
				sw.Flush();
				gameLogs.Clear();
			}
			else {
				gameLogs.Add("---End of current player session---");
				Log(gameLogs, sw);
				sw.Flush();
				gameLogs.Clear();
			}
		}
		sw.Close();
	}
	
	/// <summary>
	/// Null entries are skipped, and every block ends with a line of tabs as a separator.
	/// </summary>
	void Log(List<string> logs, TextWriter w) {
		foreach (string logItem in logs) {
			if (logItem != null) {
				w.WriteLine(logItem);
			}
		}
		w.WriteLine("\t\t\t");
	}
	
	public void SetupGame()
	{
		artifactCount = 3;
		artifactFound = 0;
		enemyCount = 3;
		enemyNeutralized = 0;
	}
	
	/// <summary>
	/// Update calls this every frame while the state is TitleScreen. It keeps the death count at
	/// zero and re-arms newGame so that the next gameplay scene starts the intro.
	/// </summary>
	public void ResetStates()
	{
		endGame = false;
		gameState = GameState.TitleScreen;
		playerDeath = 0;
		NewGameBooleansReset();
	} 
	
	//***************************************************//
	//***************************************************//
	void Awake()
	{
		//Singleton
		if( instance == null )
		{
	        instance = this;
	        DontDestroyOnLoad( gameObject );
	    }
	    else if( instance != this )
		{
	        Debug.LogWarning( "A singleton already exists! Destroying new one." );
	        Destroy( gameObject ); // Immediate destruction
	    }
	    
		// The system cursor is hidden. OnGUI draws litCursor instead, but only on the title scene
		// or while paused.
		Screen.showCursor = false;
		DontDestroyOnLoad(this);
	}
	
	void OnMouseEnter()
	{
	}
	
	void OnMouseExit()
	{
	}
	
	void Update () 
	{ 
		//Reset GameState basck to the default when going back to the title screen
		if(gameState == GameState.TitleScreen)
		{
			ResetStates();
		}
		
		// The second if is nested in the first, so missing player references are searched for only
		// in gameplay scenes.
		if(scene != 0)	//We do not want to bother with this when we are at the title screen
		if(Player == null || PlayerCamera == null)
		{
			SearchPlayer();
		}
		
		//If the TitleCamera is not assigned
		if(scene == 0 && TitleCamera == null)
		{
			TitleCamera = GameObject.Find ("TitleCamera");
		}
		
		//Pause functionailty while in the IN GAME state
		if(Input.GetKeyDown(KeyCode.Escape) && scene != 0)
		{
			if(!endGame)
			{
				if(gameState == GameState.InGame)				{					gameState = GameState.Paused;				}
				else if(gameState == GameState.Paused)			{					gameState = GameState.InGame;				}
				
				Pausing();
			}
			
			if(endGame)
			{
				if(gameState == GameState.InGame)			{					gameState = GameState.EndGame;				}
				else if(gameState == GameState.EndGame)		{					gameState = GameState.InGame;				}
			}
		}
		
		//Back button functionality on title screen
		else if(Input.GetKeyDown(KeyCode.Escape) && scene == 0 && creditScreen)
		{
			iTweenEvent.GetEvent(TitleCamera, "CreditScreen").Play();	
			creditScreen = !creditScreen;
		}
		
		//Camera sensitivity adjustment when the game is paused
		if(gameState == GameState.Paused)
		{
			// While paused, the slider value is pushed every frame to horizontal sensitivity on
			// the player and vertical sensitivity on its "Player Camera" child.
			Player.GetComponent<MouseLook>().sensitivityX = mouseSliderValue;
			Player.gameObject.transform.Find("Player Camera").GetComponent<MouseLook>().sensitivityY = mouseSliderValue;
		}
	}
	
	void OnGUI()
	{
		//Pausing Function 
		if(gameState == GameState.Paused)
		{
			GUI.BeginGroup(pauseWindowRect);
				GUI.Box(new Rect(0, 0, pauseWindowRect.width, pauseWindowRect.height), string.Empty);
				
				//Background Sprite
				GUI.Label(new Rect(pauseWindowRect.width / 4, pauseWindowRect.height / 3 , 
							pauseWindowRect.width - 20 , pauseWindowRect.height / 3) , string.Empty, textStyle);
				
				//****************************//
				//Exit to Main Menu
				//****************************//
				if(GUI.Button(new Rect(Screen.width*0.04f, Screen.height *0.6f, 150,30), "MAIN MENU", buttonStyle))
				{
					ExitToMainMenu();
				}
				
				//****************************//
				//Exit Game
				//****************************//
				if(GUI.Button(new Rect(Screen.width*0.04f, Screen.height *0.7f, 150,30), "EXIT GAME", buttonStyle))
				{
					Application.Quit();
				}
				
				//****************************//
				//Mouse Control
				//****************************//
				GUI.Label(new Rect(Screen.width*0.04f, Screen.height / 6, 100 , 30), "CAMERA SENSITIVITY" , buttonStyle);
				// The slider keeps camera sensitivity between 1 and 10.
				mouseSliderValue = GUI.HorizontalSlider(new Rect(Screen.width*0.04f + 250, (Screen.height / 6 + 13)
					, 150 , 6) ,  mouseSliderValue, 1.0f, 10f, sliderStyle, thumbStyle);
			
			GUI.EndGroup();
		}
		//End Game display
		else if(gameState == GameState.EndGame)
		{
			GUI.BeginGroup(pauseWindowRect);
				GUI.Box(new Rect(0, 0, pauseWindowRect.width, pauseWindowRect.height), string.Empty);
				
				//Ending Display
				GUI.Label(new Rect(Screen.width*0.2f,Screen.height *0.1f, 200, 30 ), 
						"YOU HAVE SUCCESSFULLY COMPLETED THE EXPERIMENT", buttonStyle);
				
				// pathTaken has to be set before EndGame is shown, because ToUpper is called on it
				// here.
				GUI.Label(new Rect(Screen.width*0.25f,Screen.height *0.35f, 200, 30 ), 
				          " PATH TAKEN:              " + pathTaken.ToUpper(), buttonStyle);
				
				if(artifactFound > 0)
				{
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height *0.42f, 200, 30 ), 
						" ARTIFACT FOUND:        YES", buttonStyle);					
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.25f,Screen.height *0.42f, 200, 30 ), 
						" ARTIFACT FOUND:        NO", buttonStyle);						
				}
				
				GUI.Label(new Rect(Screen.width*0.4f,Screen.height *0.75f, 150, 30 ), 
						"YOU MAY EXIT LAB", buttonStyle);
				
			GUI.EndGroup();
		}
		
		//Cursor Control
		if(scene == 0 || gameState == GameState.Paused)
			GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 
 				cursorWidth, cursorHeight), litCursor);
	}
	
	void ClickWindow(int windowID)
	{
		if (GUI.Button(new Rect(pauseWindowRect.x + pauseWindowRect.width / 2,
			pauseWindowRect.y + pauseWindowRect.height / 2 , pauseWindowRect.width / 4,
				pauseWindowRect.height / 4) , "Hello World"))
		{
        	print ("Got a click");
    	}
	}
	
	//Search for any unassigned game objects
	void SearchPlayer()
	{
		// Once the player is found, the slider starts from its current horizontal sensitivity.
		if(Player == null)
		{
			Player = GameObject.Find("Player");
		}
		if(PlayerCamera == null)
		{
			PlayerCamera = GameObject.Find("Player Camera");
		}
		if(Player != null)
		{
			mouseSliderValue = Player.GetComponent<MouseLook>().sensitivityX;
		}
	}
	
	//Stop everything and open the options panels
	void Pausing()
	{
		// A time scale of 0 stops deltaTime-driven motion. Look and movement scripts are also
		// disabled, which requires Player and PlayerCamera to be assigned.
		if(gameState == GameState.Paused)
		{
			Time.timeScale = 0.0f;
			Player.GetComponent<MouseLook>().enabled = false;
			Player.GetComponent<CharacterMotor>().enabled = false;
			PlayerCamera.GetComponent<MouseLook>().enabled = false;
		}
		else if(gameState == GameState.InGame)
		{
			Time.timeScale = 1.0f;
			Player.GetComponent<MouseLook>().enabled = true;
			Player.GetComponent<CharacterMotor>().enabled = true;
			PlayerCamera.GetComponent<MouseLook>().enabled = true;
		}
	}
	
	public void NewGameBooleansReset()
	{
		// Puts back the flags that the intro, first-recharge, lab-gate and ending cutscenes set to
		// true.
		newGame = true;
		replenishHealthForFirstTime = false;
		openingTheLabGate = false;
		endingScene = false;
	}
	
	void ExitToMainMenu()
	{
		// Switching to InGame first makes Pausing restore time scale 1 and the controls before the
		// fade to "TitleScreen_2" starts. Setting TitleScreen afterwards lets Update run
		// ResetStates from the next frame.
		gameState = GameState.InGame;
		Pausing();
		
		PlayerCamera.GetComponent<CameraFade>().nextScene = "TitleScreen_2";
		PlayerCamera.GetComponent<CameraFade>().fadeOut();
		gameState = GameState.TitleScreen;
	}
}
