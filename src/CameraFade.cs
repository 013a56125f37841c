/*
 * Drives scene transitions and a camera static effect tied to player health. Awake adds iTween's
 * camera fade, finds the game manager and the bright-light particle object, copies the noise
 * component's grain limits, then plays the "Fade In" event on TitleCamera. Each Update runs two
 * separate effects: it slows the white-out particles from the high speed scale to the low one, and
 * it runs a small state machine (Off, On, Reducing, ReducingToZero) that sets grain intensity and
 * audio volume. The public methods either change that state or start iTween events and coroutines.
 * fadeOut schedules loadNextLevel, which updates GameManager and then loads nextScene.
 */
using UnityEngine;
using System.Collections;

public class CameraFade : MonoBehaviour {
	
	/// <summary>
	/// Set by fadeOutBright and used by Update as the divisor that spreads the speed drop over the
	/// fade time.
	/// </summary>
	float brightLightParticleDuration;
	/// <summary>
	/// Seconds between fadeOut starting its fade event and loadNextLevel switching the scene.
	/// </summary>
	public float timer = 2.0f;	
	public float brightLightParticleHighSpeedScale = 25.0f;
	public float brightLightParticleLowSpeedScale = 1.0f;
	public GameObject TitleCamera;
	
	public string nextScene;
	/// <summary>
	/// Copied from NoiseEffect at startup. It is the full-strength reference for both the static
	/// intensity and the volume ratio.
	/// </summary>
	float minStaticIntensity = 0.0f;
	float maxStaticIntensity = 0.0f;
    /// <summary>
    /// Grain level that the On and Reducing states aim for. While On, it is recomputed from health
    /// every frame.
    /// </summary>
    float staticIntensity = 0.0f;
    /// <summary>
    /// Seconds a Reducing state takes to drain the grain from its full value to zero.
    /// </summary>
    float staticRemoveTime = 0.0f;

    public GameObject brightLightParticle;
    GameObject myGameManager;


	bool whiteOut = false;
    bool staticOn = false;
	/// <summary>
	/// Makes the first Update add the camera fade once more, after Awake has already added one.
	/// </summary>
	bool addCameraFade = false;

	/// <summary>
	/// Starts as Off, the enum's default value, until InitializeLevel or a public method changes
	/// it.
	/// </summary>
	StaticState staticState;
	NoiseEffect staticScript;
    PlayerHealth healthScript;

    public AudioClip staticSound;

   enum StaticState {Off, On, 
					ReducingToZero, Reducing}
    
   void Awake()
    {
    	// Adds iTween's full-screen fade object before any fade event is played.
    	iTween.CameraFadeAdd();
        InitializeTitleScreen();
        InitializeLevel();
        checkInitializationObjects();
        fadeIn(); 
    }

	void InitializeTitleScreen ()
	{
		myGameManager = GameObject.Find("GameManager");
		checkInitializationObjects();
		
		if (brightLightParticle == null) {
			brightLightParticle = GameObject.Find ("BrightLight Particle");
		}
		// Emission starts off; only fadeOutBright turns it on.
		brightLightParticle.particleSystem.enableEmission = false;

	}

	//Setting for level
	void InitializeLevel()
	{
		staticScript = GetComponent<NoiseEffect>();
        // Static is set up only when this camera has a NoiseEffect. The static methods below use
        // staticScript and healthScript without checking them.
        if (staticScript != null) 
		{
			// Expects a scene object named "Player" that carries a PlayerHealth.
			healthScript = GameObject.Find ("Player").GetComponent<PlayerHealth>();
			staticState = StaticState.Off;
			minStaticIntensity = staticScript.grainIntensityMin;
			maxStaticIntensity = staticScript.grainIntensityMax;
			staticIntensity = minStaticIntensity;
		}
		
	}

	void Update()
    {
		if (addCameraFade == false) {
						iTween.CameraFadeAdd ();
						addCameraFade = true;
				}

		//controls the particle burst in the fade out white
		if (whiteOut) {
			ParticleSystemRenderer pSyst = (ParticleSystemRenderer)brightLightParticle.particleSystem.renderer; //make variable system
	
			if (pSyst.velocityScale > brightLightParticleLowSpeedScale)
			{
				// Linear decrease. With high 25, low 1 and a duration of 2 s, the scale drops by
				// 12 per second and reaches 1 after about 2 s.
				pSyst.velocityScale -= Time.deltaTime * (brightLightParticleHighSpeedScale-brightLightParticleLowSpeedScale)/brightLightParticleDuration;
			}
			else
			{
				// Clamps any overshoot to the low scale and ends the white-out, so this branch
				// runs once per fadeOutBright.
				pSyst.velocityScale = brightLightParticleLowSpeedScale;
				whiteOut = false;
			}
		}

		//control camera static effects
        if (staticState == StaticState.On)
        {
			staticScript.enabled = true;
			staticScript.grainIntensityMin = staticIntensity;
			staticScript.grainIntensityMax = staticIntensity;
			
			// Volume follows grain as a fraction of minStaticIntensity, so grain equal to the
			// minimum gives volume 1.
			audio.volume = staticScript.grainIntensityMin/minStaticIntensity;
			
			// Computed after the values are applied, so the new intensity only shows on the next
			// frame. Example: health 0.1 with healthLowValue 0.2 gives 0.5 × minStaticIntensity.
			// Health equal to healthLowValue gives zero.
			staticIntensity = (1.0f - healthScript.health/healthScript.healthLowValue) * minStaticIntensity;
        }
		else if (staticState == StaticState.Reducing)
		{
			// Both limits drain at rates that would empty their startup values in staticRemoveTime
			// seconds. Once the minimum reaches the target, both snap to it and the state returns
			// to On.
			if(staticScript.grainIntensityMin > staticIntensity){
				staticScript.grainIntensityMin -= Time.deltaTime * minStaticIntensity/staticRemoveTime;
				staticScript.grainIntensityMax -= Time.deltaTime * maxStaticIntensity/staticRemoveTime;
				audio.volume = staticScript.grainIntensityMin/minStaticIntensity;
			} else{
				staticScript.grainIntensityMin = staticIntensity;
				staticScript.grainIntensityMax = staticIntensity;
				staticState = StaticState.On;
			}
		}
		else if (staticState == StaticState.ReducingToZero)
		{
			// Drains at the same rates down to zero, then stops the audio, disables the noise
			// component and settles in Off.
			if(staticScript.grainIntensityMin > (0.0f)){
				staticScript.grainIntensityMin -= Time.deltaTime * minStaticIntensity/staticRemoveTime;
				staticScript.grainIntensityMax -= Time.deltaTime * maxStaticIntensity/staticRemoveTime;
				audio.volume = staticScript.grainIntensityMin/minStaticIntensity;
			} else{
				audio.Stop();
				staticState = StaticState.Off;
				staticScript.enabled = false;
			}
		}
    }
	
	/// <summary>
	/// A drain to zero takes precedence, because the other static methods ignore calls while the
	/// state is ReducingToZero.
	/// </summary>
	public void graduallyRemoveStatic(float time)
	{	
        staticRemoveTime = time;
		staticState = StaticState.ReducingToZero;
	}	
    
    public void graduallyReduceStatic(float time)
    {
    	// Does not interrupt a drain to zero that is already running.
    	if (staticState != StaticState.ReducingToZero)
		{
            staticState = StaticState.Reducing;
            staticRemoveTime = time;
		}
    }

	public void turnOnStatic(){
		if (staticState != StaticState.ReducingToZero) {
			staticState = StaticState.On;
			// Starts the static sound after a 0.2 s delay.
			audio.PlayDelayed(0.2f);
		}
	}
	
	//assumes the high idle static, then reduces it gradually over 2 seconds
	public void turnOnStaticHigh(){
		if (staticState != StaticState.ReducingToZero) {
			// Jumps the grain up to the startup limits, then hands over to Reducing, which lowers
			// it to the health-based target over 2 s.
			staticScript.enabled = true;
			staticScript.grainIntensityMin = minStaticIntensity;
			staticScript.grainIntensityMax = maxStaticIntensity;
			audio.PlayDelayed(0.2f);
			graduallyReduceStatic(2.0f); 
		}
	}
    
	public void fadeIn() {
        iTweenEvent.GetEvent(TitleCamera, "Fade In").Play();
        // Plays the static sound only if the noise component is present and enabled. Otherwise the
        // static state is forced to Off.
        if ((staticScript != null)&&staticScript.enabled) {
            audio.clip = staticSound;
            audio.Play();
        } else {
            staticState = StaticState.Off;
        }
	}
	
	public void fadeOut() {
        iTweenEvent.GetEvent(TitleCamera, "Fade Out").Play();
        // The scene loads timer seconds later, however long the fade event itself lasts.
        StartCoroutine(loadNextLevel(timer));
	}
	
	public void fadeOutQuick() {
        iTweenEvent.GetEvent(TitleCamera, "Fade Out Quick").Play();
	}

	public void StartFadeOutTimer()
	{
		// Fixed 1.5 s wait before fadeOut, so the scene loads 1.5 + timer seconds after this call.
		StartCoroutine (startFadeOut(1.5f));
	}

	IEnumerator startFadeOut(float waitTimer)
	{
		yield return new WaitForSeconds(waitTimer);
		fadeOut();
	}

	/// <summary>
	/// Starts the particles at the high speed scale. Update slows them to the low scale over
	/// timeToFade, which is also the wait before fadeOut begins.
	/// </summary>
	public void fadeOutBright(float timeToFade)
	{
		Debug.Log("Commencing White Out");
		ParticleSystemRenderer pSyst = (ParticleSystemRenderer)brightLightParticle.particleSystem.renderer; //make variable system
		pSyst.velocityScale = brightLightParticleHighSpeedScale;
		brightLightParticleDuration = timeToFade;
		whiteOut = true;
		brightLightParticle.particleSystem.enableEmission = true;
		
		StartCoroutine(startFadeOut(timeToFade));
	}
    
    void checkInitializationObjects()
    {
        if (brightLightParticle == null) {
			Debug.LogError ("The Bright (and pretty) Particle Effects for FadeOutWhite in CameraFade Script can't be found!");
		}
        
        if (myGameManager == null)
        {
            Debug.LogError ("GameManager Object cannot be found within Camera Fade script!");
        }
    }
    
    IEnumerator loadNextLevel(float waitTime) {
		yield return new WaitForSeconds(waitTime);

		// Going back to the title sets scene 0. Any other target sets scene 1, runs SetupGame and
		// marks the game InGame before loading.
		if (nextScene == "TitleScreen_2") 
		{
			GameObject.Find ("GameManager").GetComponent<GameManager>().scene = 0;
		} else {
			myGameManager.GetComponent<GameManager> ().scene = 1;
			myGameManager.GetComponent<GameManager>().SetupGame ();
			myGameManager.GetComponent<GameManager> ().gameState = GameManager.GameState.InGame;
		}

		// startTime is recorded, truncated to whole seconds, only on the step from TitleScreen_2
		// to TI_LAB.
		if (Application.loadedLevelName == "TitleScreen_2" && nextScene == "TI_LAB") {
			myGameManager.GetComponent<GameManager>().startTime = (int) Time.time;
		}

        Application.LoadLevel(nextScene);
    }
}
