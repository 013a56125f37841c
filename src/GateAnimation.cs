/*
 * Runs a gate as the same four-state machine as the charger latch. Clicked starts the opening
 * animation only from Closed, and Update moves Opening or Closing on to Opened or Closed once the
 * gate's animation stops.
 */
using UnityEngine;

public class GateAnimation : MonoBehaviour {
	private enum GateState{Opened, Opening, Closed, Closing};

	public GameObject Gate;
		
	private AudioClip openingLatch;
	private AudioClip closingLatch;
	private AudioClip clickSound;
		
	private GateState state = GateState.Closed;
		
	// Use this for initialization
	void Start () {
		// This lookup replaces any Gate assigned in the inspector.
		Gate = GameObject.Find("TutorialLabConnectGate");
		
		openingLatch = Resources.Load("SFXs/Open_Latch_alt") as AudioClip;
		closingLatch = Resources.Load("SFXs/Close_Latch_alt") as AudioClip;
		clickSound = Resources.Load("SFXs/Open_Latch") as AudioClip;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Gate.animation.isPlaying)
		{
			if(state == GateState.Closing)
			{
				state = GateState.Closed;				
			}
			else if(state == GateState.Opening)
			{
				state = GateState.Opened;
			}
		}					
	}
	
	public void Clicked ()
	{
		if(state == GateState.Closed)
		{
			state = GateState.Opening;
			Gate.animation.CrossFade("gateway_opening");			
		}
	}
	
	private void Close(){
		state = GateState.Closing;
		Gate.animation.CrossFade("gateway_closing");
	}
}
