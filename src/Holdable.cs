/*
 * Moves a picked-up object into the player's right hand. enablePickup parents it to P_RightHand,
 * turns off gravity and makes its collider a trigger. Update then slides it one unit along the
 * hand's local negative x over timeToHand seconds. disablePickup unparents it and restores gravity
 * and solid collision.
 */
using UnityEngine;

public class Holdable : MonoBehaviour {


	public float timeToHand = 0.35f;
	public float lerpValue;
	public bool pickedUp;
	
	private Vector3 initPosition;
	private Vector3 targetPosition;
	
	private GameObject PlayerHand;
	
	
	// Use this for initialization
	void Awake () {
		PlayerHand = GameObject.Find("P_RightHand");
	}
	
	// Update is called once per frame
	void Update () {


		if (pickedUp) {
			if(lerpValue < 1) {
				// With timeToHand 0.35, lerpValue grows by about 2.86 per second, so the slide
				// takes 0.35 seconds.
				lerpValue+= Time.deltaTime * (1/timeToHand);
			}
			else {
				lerpValue = 1;
			}
			transform.localPosition = Vector3.Lerp(initPosition,targetPosition,lerpValue);
		}
	}
	
	
	public void enablePickup() {
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		transform.parent = PlayerHand.transform;
		initPosition = transform.localPosition;
		targetPosition = transform.localPosition - Vector3.right * 1;
		pickedUp = true;
		collider.isTrigger = true;
		lerpValue = 0;
	}
	public void disablePickup() {
		transform.parent = null;
		pickedUp = false;
		rigidbody.useGravity = true;
		collider.isTrigger = false;
	}
}
