/*
 * Drops copies of pointLight along this object's path on a timer, with a minimum spacing. The
 * SpawnLight coroutine waits lightInterval seconds. If spawning is enabled and the player is not
 * jumping, it places a light 0.1 above this position, unless an earlier drop lies within
 * lightDistance. It then records the position and schedules itself again. setDisabled ends the
 * chain at its next tick, and setEnabled starts a new chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnTrailLight : MonoBehaviour {

    GameObject Player;

    public GameObject pointLight;
	public float lightInterval = 1; 
	public Color lightColor = Color.white;
	public bool enabled = true;
	public float lightDistance = 3;
    
	/// <summary>
	/// Holds every drop position and is never cleared, so each check scans all earlier drops.
	/// </summary>
	List<Vector3> DropPositions;
	

	// Use this for initialization
	void Start () {
        Player = GameObject.Find("Player");
		DropPositions= new List<Vector3>();
		
		StartCoroutine(SpawnLight(lightInterval));
	}
	
	void Update () {
	
	}
	
    public void setEnabled() {
        enabled = true;
        // Starts a new chain; a chain stops only when one of its ticks finds enabled false.
        StartCoroutine(SpawnLight(lightInterval));
    }
    
    public void setDisabled() {
        enabled = false;
    }
    
	IEnumerator SpawnLight(float waitTime) 
	{
		bool canPutLight = true;
		yield return new WaitForSeconds (waitTime);
		if (enabled) {
				if (!Player.GetComponent<CharacterMotor>().jumping.jumping) {

						foreach (Vector3 positions in DropPositions) {
								// With lightDistance 3, a previous drop 2 units away blocks this
								// one.
								if (Vector3.Distance (this.transform.position, positions) < lightDistance) {
										canPutLight = false;
										break;
								}
						}

						if (canPutLight) {

								float x = this.transform.position.x;
								float y = this.transform.position.y + 0.1f;
								float z = this.transform.position.z;
		
								Vector3 dropPos = new Vector3 (x, y, z);
           
								GameObject newLight = (GameObject)Instantiate (pointLight, dropPos, this.transform.rotation);

								// The prefab needs a child named "TrailingLight" that has a Light.
								newLight.transform.FindChild ("TrailingLight").light.color = lightColor; //to set colors
	   
								DropPositions.Add (newLight.transform.position);
						}
	
				}
				// Rescheduled even when no light was placed; only disabling stops it.
				StartCoroutine (SpawnLight (lightInterval)); //try again
		}
	}
}
