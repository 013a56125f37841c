/*
 * Plays alternating footstep clips while input is enabled, a W, A, S or D key is held, and the
 * player is not jumping. A key press arms Ready. PlaySFX plays the next clip and holds Playing
 * until ReadyPlaying resets the state to Off, so the step rate follows the motor's speed.
 */
using UnityEngine;
using System.Collections;

public class FootstepSFX : MonoBehaviour {
	public enum PlaySoundState{
		Ready,
		Playing,
		Off
	};
	
	public AudioClip[] Footstep;
	GameObject Player;
	GameManager gameManager;
	int soundNo;
	
	public PlaySoundState playState;
	// Use this for initialization
	void Start () {
		Player = GameObject.Find("Player");
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		// Replaces any clips assigned in the Inspector with two clips loaded from Resources.
		Footstep = new AudioClip[2];
		for(int c = 0; c < Footstep.Length; c++) {
			Footstep[c] = Resources.Load("SFXs/footsteps_Mat_0" + (c + 1).ToString()) as AudioClip;

		}
		soundNo = 0;
		playState = PlaySoundState.Off;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameManager.enableInput) {
			if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey (KeyCode.D)) {
				if(playState != PlaySoundState.Playing) {
					playState = PlaySoundState.Ready;

				}
			}
			// A press made mid-jump leaves the state at Ready, so the step sounds on landing.
			if(playState == PlaySoundState.Ready && !Player.GetComponent<CharacterMotor>().jumping.jumping) {
				PlaySFX();
			}
		}


	}
	public void PlaySFX(){
		playState = PlaySoundState.Playing;
		audio.PlayOneShot(Footstep[soundNo],0.3f);
		if(soundNo < Footstep.Length - 1) {
			soundNo ++;
		}
		else {
			soundNo = 0;
		}
		// The delay is 2 divided by maxForwardSpeed: a speed of 4 gives one step every 0.5
		// seconds.
		StartCoroutine(ReadyPlaying(2/Player.GetComponent<CharacterMotor>().movement.maxForwardSpeed));
	}
	IEnumerator ReadyPlaying(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		playState = PlaySoundState.Off;
	}

}
