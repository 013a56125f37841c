/*
 * Flies a collected pickup from where it was to the camera's position at pickup time while fading
 * its material alpha. It then reports itself to the player's PickUpObject and destroys itself.
 * PickedUp sets the flight time from the player's health times LightText's initialPartcleLifetime
 * and pauses health decrease; Update advances the lerp.
 */
using UnityEngine;

public class Pickable : MonoBehaviour {

	public float timeToHand = 0.5f;
	public float lerpValue;
	
	bool pickedUp;
	
	Vector3 initPosition;
	Vector3 targetPosition;
	
	GameObject PlayerCamera;
	GameObject Player;
	LightText lightGuiScript;
	
	// Use this for initialization
	void Awake () {
		PlayerCamera = GameObject.Find ("Player Camera");
		Player = GameObject.Find("Player");
		collider.isTrigger = true;
		lightGuiScript = GameObject.Find("GUILight").GetComponent<LightText>();
	}
	
	// Update is called once per frame
	void Update () {
		if (pickedUp) {
			if(lerpValue < 1) {
				lerpValue+= Time.deltaTime * (1/timeToHand);
				// Alpha falls at the same rate the lerp rises, so it drops by one over the whole
				// flight.
				renderer.material.color = new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,renderer.material.color.a - Time.deltaTime / timeToHand);
			}
			else {
				lerpValue = 1;
				Debug.Log("Lerp Done!");
				Player.GetComponent<PickUpObject>().PickedUp(gameObject);
				Destroy(gameObject);
			}
			transform.position = Vector3.Lerp(initPosition,targetPosition,lerpValue);
		}
	}
	
	public void PickedUp() {
		initPosition = transform.position;
		targetPosition = PlayerCamera.transform.position;
		pickedUp = true;
		lerpValue = 0;
		// For example, health 0.5 with a lifetime of 2 gives a one-second flight.
		timeToHand = Player.GetComponent<PlayerHealth>().health * lightGuiScript.initialPartcleLifetime;
		lightGuiScript.SetHealthDecreasable(false);
	}
}
