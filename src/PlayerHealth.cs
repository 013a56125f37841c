/*
 * Drives player health in the range 0 to 1 and the matching screen effects. Health drains each
 * frame, or refills after restoreHealth until it reaches 1. At 0, FallDown runs once: it disables
 * input, plays the Death tween, fades out and counts a death. The vignette follows health above
 * healthLowValue and blinks below it, at a speed tied to health.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour {

	bool restoringHealth;
	public bool healthLow;
	
	public GameObject Player;
	public GameObject PlayerCamera;
	public GameObject GUIInfo;
	public GameObject Sparkles;
	public bool invincible;
	
	LightText lightGuiScript;
	NoiseEffect staticScript;
	GameObject myGameManager;
	GameObject sceneManager;
	
	bool fallingdown = false;
	public float health = 1;
	public float healthLowValue = 0.4f;
	public float HealthReduceRate = 1;
	public float actualReduceRate = 1;
	public float HealthRestoreRate = 1;
	public float MaxVignette = -10;
	public float MinVignette = 15;
	public float blinkTime = 0.5f;
	bool blinkDown = true;
	public float sparkleTime = 1.0f;
	
	// Use this for initialization
	void Start () {
		if(Player == null)
			Player = GameObject.Find("Player");
		if(PlayerCamera == null)
			PlayerCamera = GameObject.Find("Player Camera");
		if(GUIInfo == null)
			GUIInfo = GameObject.Find("GUI Text");
		if(Sparkles == null)
			Sparkles = GameObject.Find("SparkleParticlesSecondary");
		if(lightGuiScript == null){
			lightGuiScript = GameObject.Find("GUILight").GetComponent<LightText>();
		}
		if(lightGuiScript == null){
			Debug.LogError("LightGui object can't be found!");
		}
		
		myGameManager = GameObject.Find("GameManager");
		sceneManager = GameObject.Find("SceneManager");
		
		staticScript = PlayerCamera.GetComponent<NoiseEffect>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(restoringHealth) {
			healthLow = false;
			if(health < 1) {

				health+= Time.deltaTime * HealthRestoreRate * .1f;
				
			}
			else {
				health = 1;
				restoringHealth = false;
				invincible = false;
				// Only a completed refill re-enables LightText's health decrease and ends
				// invincibility.
				lightGuiScript.SetHealthDecreasable(true);
			}
		}
		else {
			// Static turns on once per low-health spell; only restoring health clears healthLow
			// again.
			if(healthLow == false && health <= healthLowValue) {
				healthLow = true;
				PlayerCamera.GetComponent<CameraFade>().turnOnStatic();
			}
			if(health > 0) {
	
				// With actualReduceRate 1, a full bar drains in about 16.7 seconds.
				health -= Time.deltaTime * 0.06f * actualReduceRate;
			}
			else{
			
				health = 0;
				if(!fallingdown)
					FallDown();
	
			}
		}
		
		// This sets the time for each half of a blink: health 0.3 gives 0.9 seconds. Below about
		// 0.167 health, it stays at 0.5 seconds.
		blinkTime = health * 3;
		if(blinkTime < 0.5f)
			blinkTime = 0.5f;
		if(!healthLow) {
			// Linear map: health 1 gives MaxVignette (-10), health 0.5 gives 2.5, and health 0
			// gives MinVignette (15).
			PlayerCamera.GetComponent<Vignetting>().intensity = MaxVignette + (MinVignette - MaxVignette) * (1 - health);
		}
		else {
			if(blinkDown) {
				
				if(PlayerCamera.GetComponent<Vignetting>().intensity < MinVignette) {
					PlayerCamera.GetComponent<Vignetting>().intensity += Time.deltaTime * MinVignette / (blinkTime);
				}
				else {
					blinkDown = false;
				}
			}
			else {
				if(PlayerCamera.GetComponent<Vignetting>().intensity > 0) {
					PlayerCamera.GetComponent<Vignetting>().intensity -= Time.deltaTime * MinVignette / (blinkTime);
				}
				else {
					blinkDown = true;
				}
			}
		}
	}
	
	void FallDown() {
	
		disableInputs();
		fallingdown = true;
		iTweenEvent.GetEvent(gameObject,"Death").Play();
		PlayerCamera.GetComponent<CameraFade>().fadeOut(); 
		myGameManager.GetComponent<GameManager>().playerDeath++;
	}
	
	public void disableInputs() {
		GetComponent<MouseLook>().enabled = false;
		GetComponent<CharacterMotor>().enabled = false;
		PlayerCamera.GetComponent<MouseLook>().enabled = false;
		myGameManager.GetComponent<GameManager>().enableInput = false;
	}
	public void enableInputs() {
		GetComponent<MouseLook>().enabled = true;
		GetComponent<CharacterMotor>().enabled = true;
		PlayerCamera.GetComponent<MouseLook>().enabled = true;
		myGameManager.GetComponent<GameManager>().enableInput = true;
	}
	
	public void restoreHealth() {
		// The FLO cutscene starts only while GameManager reports that health has not been
		// replenished yet.
		if(!myGameManager.GetComponent<GameManager>().replenishHealthForFirstTime)
			StartCoroutine(sceneManager.GetComponent<SceneManager>().StartFLOCutscene());
			
		healthLow = false;	
		invincible = true;
		lightGuiScript.SetHealthDecreasable(false);
		// The refill starts after 0.1 seconds; the sparkles start then and stop sparkleTime later.
		StartCoroutine(StartHealthRecovery(0.1f));
		
		// Static fades over health times the particle lifetime, the same duration Pickable uses
		// for its flight.
		PlayerCamera.GetComponent<CameraFade>().graduallyRemoveStatic((health) * lightGuiScript.initialPartcleLifetime );
	}
	IEnumerator StopSparkle(float waitTime) {
			yield return new WaitForSeconds(waitTime);
			Sparkles.particleEmitter.emit = false;
	
	}
	IEnumerator StartHealthRecovery(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		restoringHealth = true;
		Sparkles.particleEmitter.emit = true;
		StartCoroutine(StopSparkle(sparkleTime));
	}
}
