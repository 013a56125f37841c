/*
 * Opens and closes a door as the player enters and leaves this trigger. The trigger callbacks only
 * record the requested state. Update plays the door's animation and sounds once its current
 * animation has stopped, then marks it Opened or Closed. Entering also starts SceneManager's
 * lab-entry cutscene unless GameManager's openingTheLabGate is set.
 */
using UnityEngine;
using System.Collections;

public class DoorTrigger : MonoBehaviour {
	public GameObject Door;
	public AudioClip doorLock;
	public AudioClip doorOpening;
	SceneManager sceneManager;
	GameManager gameManager;
	enum DoorState
	{
		Opened,
		Opening,
		Closing,
		Closed
	};
	DoorState state = DoorState.Closed;
	// Use this for initialization
	void Start () {
		if(Door == null)
			Debug.LogError("Door not set up!");
		if(doorLock == null || doorOpening == null)
			Debug.LogError("Not all SFXs in the door trigger is added!");
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Waiting until the door is idle keeps a close requested mid-opening from cutting the
		// opening animation short.
		if(!Door.animation.isPlaying) {
			if(state == DoorState.Opening) {
				Door.animation.CrossFade("gateway_opening");
				Door.audio.PlayOneShot(doorLock,1.0f);
				StartCoroutine(playSound(.4f,doorOpening,.8f));
				state = DoorState.Opened;
			}
			if(state == DoorState.Closing) {
				Door.animation.CrossFade("gateway_closing");
				StartCoroutine(playSound(.5f,doorOpening,.8f));
				StartCoroutine(playSound(2.4f,doorLock,1.0f));
				state = DoorState.Closed;
			}
		}
	}
	void OnTriggerEnter(Collider c) {
		if(c.tag == "Player") {
			state = DoorState.Opening;
			if(!gameManager.openingTheLabGate)
				StartCoroutine(sceneManager.StartEnteringLabCutscene());
		}
	}
	void OnTriggerExit(Collider c) {
		if(c.tag == "Player") {
			state = DoorState.Closing;
		}
	}
	/// <summary>
	/// Delays a one-shot on the door's audio source so the lock and opening clips play staggered.
	/// </summary>
	IEnumerator playSound(float waitTime,AudioClip sound,float volumeScale) {
		yield return new WaitForSeconds(waitTime);
		Door.audio.PlayOneShot(sound,volumeScale);
	}
}
