/*
 * When the player leaves this trigger, the player is made invincible with health restored and the
 * GameManager is flagged and told the game is finished. The SceneManager's ending cutscene starts
 * only if GameManager.endingScene is not already set. The two named player lights are then
 * switched off.
 */
using UnityEngine;

public class EndGameTrigger : MonoBehaviour {
		
	GameObject player;
	GameObject myGameManager;
	SceneManager sceneManager;
								
	void Start () {
		player = GameObject.Find ("Player");
		myGameManager = GameObject.Find ("GameManager");
		sceneManager = GameObject.Find ("SceneManager").GetComponent<SceneManager> ();
	}
	
	void Update () {
	}
	
	void OnTriggerExit (Collider c)
	{
		if(c.tag=="Player"){
			player.GetComponent<PlayerHealth>().invincible = true;
			player.GetComponent<PlayerHealth> ().restoreHealth ();
			myGameManager.GetComponent<GameManager>().endGame = true;
			myGameManager.GetComponent<GameManager>().GameFinished ();
			if(!myGameManager.GetComponent<GameManager>().endingScene){
				StartCoroutine (sceneManager.StartEndingCutscene ());
			}
			GameObject.Find ("PlayerLight").GetComponent<Light> ().enabled = false;
			GameObject.Find ("PlayerFlashLight").GetComponent<Light> ().enabled = false;
		}
	}
}
