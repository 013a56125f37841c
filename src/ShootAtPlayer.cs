/*
 * While isEnabled is true, this fires one shot every half second. Update clears canShoot before
 * starting the coroutine and the coroutine sets it again after spawning, so only one shot is ever
 * pending.
 */
using UnityEngine;
using System.Collections;

public class ShootAtPlayer : MonoBehaviour {
	public bool isEnabled = false;
	public GameObject shot;
	public GameObject Player;
	public bool canShoot = true;
	public float speed = 1.0f;
	// Use this for initialization
	void Start () {
		Player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(isEnabled&&canShoot){			
			canShoot = false;
			StartCoroutine(ShootPlayer(0.5f));
		}
	}
	
	IEnumerator ShootPlayer(float waitTime){
		yield return new WaitForSeconds(waitTime);
		GameObject newShot = (GameObject)Instantiate(shot,transform.position,Quaternion.identity);
		// The velocity grows with the offset and is not normalized. A player 10 units away with
		// speed 1 gives 10 units per second, so a shot reaches where the player was at spawn time
		// in about 1/speed seconds, whatever the distance.
		newShot.rigidbody.velocity = (Player.transform.position - transform.position)*speed;
		canShoot = true;
	}
}
