using UnityEngine;

/// <summary>
/// Empty behaviour, so attaching it changes nothing at runtime.
/// </summary>
public class Clicker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
