/*
 * Plays a footstep clip at half volume at most once every 0.5 s. Update calls PlaySFX every frame.
 * PlaySFX plays only in Ready, then switches to Off, and the ReadyPlaying coroutine sets Ready
 * again after the wait. Start loads the clips and sets Ready.
 */
using UnityEngine;
using System.Collections;

public class RobotFootstep : MonoBehaviour {

    public AudioClip[] Footstep;
    int soundNo; //sound selected for playback
	public PlaySoundState playState;
	
	void Start ()
    {
        // The array has one slot, so only footsteps_Mat_01 is loaded and soundNo stays 0.
        Footstep = new AudioClip[1]; 
        for (int a = 0; a < Footstep.Length; a++){
            Footstep[a] = Resources.Load("SFXs/footsteps_Mat_0" + (a+1)) as AudioClip;
        }        
        
        soundNo  = 0;
		
		playState = PlaySoundState.Ready;

	}

    void Update () {
         PlaySFX(); 
	}
	
	public void PlaySFX()
	{
		if (playState == PlaySoundState.Ready)
        {
            audio.PlayOneShot(Footstep[soundNo], 0.5f); 
			playState = PlaySoundState.Off;
			StartCoroutine(ReadyPlaying(0.5f));
        }
	}

	IEnumerator ReadyPlaying(float waitTime) 
	{
		yield return new WaitForSeconds (waitTime);
		playState = PlaySoundState.Ready;
	}
	
	public enum PlaySoundState{
		Ready,
		Playing,
		Off
	};
}
