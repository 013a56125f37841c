/*
 * When the player's CharacterController touches a collider named "Enemy", it plays a sound, sets
 * health to 1 and moves that object to (99, 99, 99). Start loads the clip from Resources,
 * replacing any clip set in the Inspector.
 */
using UnityEngine;

public class ReplenishHealth : MonoBehaviour {

    public AudioClip healthReplenished;

	void Start()
    {
        healthReplenished = Resources.Load("SFXs/alert_2") as AudioClip;
    }
	
	void Update () 
    {
	
	}
    
    public void OnControllerColliderHit(ControllerColliderHit c) {
        if (c.collider.name == "Enemy") {
            AudioSource.PlayClipAtPoint(healthReplenished, transform.position);
			GetComponent<PlayerHealth>().health = 1.0f;
            // The touched object is moved away, not destroyed.
            c.transform.position = new Vector3(99,99,99);
        }
    }
}
