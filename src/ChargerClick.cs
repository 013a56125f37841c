/*
 * On E or left click, casts the view ray through P_Raycast and passes the click to the hit
 * object's ChargerAnimation or GateAnimation, chosen by the collider's tag.
 */
using UnityEngine;
using System.Runtime;


public class ChargerClick : MonoBehaviour {
	GameObject Player;
	RaycastHit hit;
	ChargerAnimation ChargerScript;
	GateAnimation GateScript;

	
	// Use this for initialization
	void Start () {
		Player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.E) || Input.GetMouseButtonDown(0)) {
			hit = GetComponent<P_Raycast>().checkClicked(hit);
			// The null check comes before the tag test, so a press that hits nothing does nothing.
			if(hit.collider != null && hit.collider.tag == "Charger" ) {
				ChargerScript = hit.collider.GetComponent<ChargerAnimation>();
				ChargerScript.Clicked();
				} 
			else if(hit.collider != null && hit.collider.tag == "Gate") {
					GateScript = hit.collider.GetComponent<GateAnimation>();
					GateScript.Clicked();
			}
		}
	}
}
