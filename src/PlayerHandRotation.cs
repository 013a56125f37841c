using UnityEngine;

public class PlayerHandRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Plays the "RotateUp" iTween event set up on this object.
	/// </summary>
	public void SetUpHand() {
		iTweenEvent.GetEvent(gameObject, "RotateUp").Play();
	}

}
