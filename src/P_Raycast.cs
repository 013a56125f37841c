/*
 * Casts a ray from the centre of the main camera's view, up to rayDistance units, and returns the
 * hit, logging the name of whatever it struck.
 */
using UnityEngine;

public class P_Raycast : MonoBehaviour {
	GameObject PlayerCamera;
	public float rayDistance = 2.5f;

	// Use this for initialization
	void Start () {
		PlayerCamera = GameObject.Find("Player Camera");
	}
	
	// Update is called once per frame
	void Update () {
	}
	public RaycastHit checkClicked(RaycastHit hit) {
		Ray playerHit;
		playerHit = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));
		if (Physics.Raycast(playerHit, out hit, rayDistance)) {
			Debug.Log("In front of you: " + hit.collider.name);
		}
		
		return hit;
	}
}
