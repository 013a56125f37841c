using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {

	public float secondsToDestroy = 0.5F;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Destroy(secondsToDestroy));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Removes the GameObject it sits on after waitTime.
	/// </summary>
	IEnumerator Destroy(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}

}
