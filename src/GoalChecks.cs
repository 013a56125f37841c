/*
 * Ends a stage when the player enters this trigger. It sets the camera fade's next scene to
 * nextStage and switches GameManager to TitleScreen. Half a second later it starts a 1.5-second
 * bright fade-out and resets GameManager's states. openGate enables the box collider so the
 * trigger can fire.
 */
using UnityEngine;
using System.Collections;

public class GoalChecks : MonoBehaviour {
	
	public bool clear;
	public string nextStage = "TitleScreen_2";
	public GameObject PlayerCamera;
	public GameObject myGameManager;
	
	// Use this for initialization
	void Start () {
		if(PlayerCamera == null)
			PlayerCamera = GameObject.Find("Player Camera");
		
		myGameManager = GameObject.Find("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void openGate() {
		gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	void OnTriggerEnter(Collider c) {
		if(c.tag == "Player") {
		clear = true;
		PlayerCamera.GetComponent<CameraFade>().nextScene = nextStage;
		
		myGameManager.GetComponent<GameManager>().gameState = GameManager.GameState.TitleScreen;
		StartCoroutine (whiteFadeOut(0.5f));
		}		
	}
	
	IEnumerator whiteFadeOut(float waitTimer){
		yield return new WaitForSeconds(waitTimer);
		PlayerCamera.GetComponent<CameraFade>().fadeOutBright(1.5f);
		myGameManager.GetComponent<GameManager>().ResetStates();
	}
	
}
