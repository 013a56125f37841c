/*
 * A trigger volume: when the player enters, it registers checkPointPos with the SceneManager,
 * unless that position is already the current checkpoint, and destroys the TutorialLevel object
 * three seconds later. Start looks up any unassigned references by name and logs errors for those
 * still missing.
 */
using UnityEngine;
using System.Collections;

public class CheckPointTrigger : MonoBehaviour {
    public Transform checkPointPos;

    public GameObject sceneManager;
    public GameObject Player;
    public GameObject MessageLog;

	// Use this for initialization
	void Start () {
	    if(sceneManager==null){
            sceneManager = GameObject.Find("SceneManager");           
        }

        if(Player==null){
            Player = GameObject.Find("Player");            
        }

        if(MessageLog==null){
            MessageLog = GameObject.Find("MessageLog");            
        }

        if(checkPointPos==null){
            Debug.LogError("Re-spawn Position not set for " + gameObject.name + "!");            
        }

        if(sceneManager==null || Player==null || MessageLog==null)
            Debug.LogError("GameObjects cannot be initialized for CheckPointTrigger script!");
	
		// Forces the collider to be a trigger so OnTriggerEnter fires and the player passes
		// through.
		collider.isTrigger = true;
	}
    void Update () {
        
	}

    void OnTriggerEnter (Collider c)
    {
			if(c.tag=="Player"){
			if(sceneManager.GetComponent<SceneManager>().getCurrentCheckPoint()!=checkPointPos.position)
				sceneManager.GetComponent<SceneManager>().setCheckpoint(checkPointPos);
			// This runs on every entry, including repeated ones, and each entry starts its own
			// delayed destroy.
			StartCoroutine(DestroyLevel(3.0f));
			}
    }
	
	IEnumerator DestroyLevel(float waitTime){
		yield return new WaitForSeconds(waitTime);
		Destroy(GameObject.Find("TutorialLevel"));
	}
}
