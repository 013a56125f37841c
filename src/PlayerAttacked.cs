/*
 * Applies an enemy hit to the player: sound, sparks, a small camera shake, static, and hitDamage
 * taken from PlayerHealth. The push forces CharacterMotor's velocity to forceDirection every
 * frame. A coroutine samples the distance moved every checkTime seconds. If that distance falls
 * below minLastDistance, the player is treated as hitting a wall: this costs hitWall health,
 * shakes the camera hard and ends the push. Otherwise the push ends after pushBackTime seconds.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttacked : MonoBehaviour {
	public GameObject Player;
	CharacterMotor motor;
	PlayerState stateScript;
	PlayerHealth healthScript;
	CameraFade cameraScript;

	public float maxSpeed = 100;
	public float pushBackTime = 2;
	public float minLastDistance = 1;
	
	Vector3 lastPosition;
	float currentSqrVelocity;
	float distanceBetweenLastPoint;
	
	public bool pushedBack;
	public float hitDamage = 0.3f;
	public float hitWall = 0.1f;
	float checkTime = 0.1f;
	public Vector3 forceDirection = Vector3.zero;
	
	public GameObject hitSpark;
	AudioClip gotHit;
	AudioClip hitWallSFX;
	float particleDuration = 1;
	// Use this for initialization
	void Start () {
		if(Player == null) {
			Player = GameObject.Find("Player");
		}
		if(hitSpark == null) {
			hitSpark = GameObject.Find("Hit Sparks");
		}
		if(hitSpark == null) {
			Debug.LogError("Hit Sparks particles not attached to the Player Attacked Scripts!");
		}
		else {
			hitSpark.particleEmitter.emit = false;
		}
		motor = Player.GetComponent<CharacterMotor>();
		stateScript = Player.GetComponent<PlayerState>();
		healthScript = Player.GetComponent<PlayerHealth>();
		cameraScript = GameObject.Find("Player Camera").GetComponent<CameraFade>();
		gotHit = Resources.Load("SFXs/USC's/MetalHit1") as AudioClip;
		hitWallSFX = Resources.Load("SFXs/USC's/MetalHit3") as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		if(pushedBack) {
			motor.movement.velocity = forceDirection;
			// The distance is refreshed only every 0.1 seconds. At 10 units per second the player
			// covers exactly 1 unit, which does not count as a wall under the default 1-unit
			// threshold.
			if(distanceBetweenLastPoint < minLastDistance) {
				iTweenEvent.GetEvent(Player,"Camera Shake Large").Play();
				audio.PlayOneShot(hitWallSFX,0.8f);
				healthScript.health -= hitWall;
				revertToNormalState();

			}
		}
	}
	
	public void Attacked(Vector3 ForceDirection) {
		// A new attack restarts the push-back: the earlier attack's timer and sampling stop.
		StopAllCoroutines();

		audio.PlayOneShot(gotHit,0.8f);
		if(hitSpark != null) {
			hitSpark.particleEmitter.emit = true;
			StartCoroutine(disableHitParticle(particleDuration));
		}
		iTweenEvent.GetEvent(Player,"Camera Shake Small").Play();
		cameraScript.turnOnStaticHigh();
		healthScript.health -=hitDamage;
		forceDirection = ForceDirection;
		pushedBack = true;
		lastPosition = transform.position;
		// Seeding above minLastDistance keeps the wall check from firing before the first real
		// sample.
		distanceBetweenLastPoint = 5;
		StartCoroutine(calculateDistanceBetweenLastPoint(checkTime));
		StartCoroutine(revertBackToNormalState(pushBackTime));
	}
	void revertToNormalState() {
		// The guard lets the timed revert do nothing when a wall hit has already ended the push.
		if(pushedBack) {
			motor.movement.velocity = Vector3.zero;
			stateScript.playerState = PlayerState.PlayerStateEnum.Standing;
			Player.GetComponent<PlayerState>().setPlayerFoundState(PlayerState.PlayerFoundState.Hidden);
			
			pushedBack = false;
		}
	}
	IEnumerator disableHitParticle(float waitTime) {
			yield return new WaitForSeconds(waitTime);
			hitSpark.particleEmitter.emit = false;
	
	}
	IEnumerator revertBackToNormalState(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		revertToNormalState();
	}
	
	IEnumerator calculateDistanceBetweenLastPoint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		distanceBetweenLastPoint = Vector3.Distance(lastPosition, transform.position);
		lastPosition = transform.position;
		
		currentSqrVelocity = motor.movement.velocity.sqrMagnitude;
		if(pushedBack) {
			// Sampling reschedules itself only while the push lasts, so it stops once the player
			// is back to normal.
			StartCoroutine(calculateDistanceBetweenLastPoint(checkTime));
		}
	}
}
