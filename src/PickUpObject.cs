/*
 * Handles the player's interact press. If an object is held, the press drops it. Otherwise it
 * casts the view ray and acts by tag: Holdable objects go into the hand, Pickup objects start
 * their flight to the camera, and EnemyCore objects are told they were attacked. Holdable or
 * Pickable is added to a tagged object that lacks it. Pickable calls PickedUp when its flight
 * ends; an FLO name restores health and an Art name counts an artifact.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour {
	
	public GameObject Player;
	public GameObject myMessageLog;
	GameObject myGameManager;
	public RaycastHit hit;
	Pickable pickScript;
	Holdable holdScript;
	EnemyFLOPickup enemyAttackedScript;
	public bool pickedUp;
	
	void Start () {
		Player = GameObject.Find("Player");
		myGameManager = GameObject.Find("GameManager");
		myMessageLog = GameObject.Find("MessageLog");
	}
	
	// Update is called once per frame
	void Update () {
	

		if(Input.GetKeyDown(KeyCode.E) || Input.GetMouseButtonDown(0)) {
			// Dropping happens before any ray is cast, so one press never drops and picks up
			// together.
			if(pickedUp){
				holdScript.disablePickup();
				pickedUp = false;
			
			}
			else {
			
			hit = GetComponent<P_Raycast>().checkClicked(hit);
			if(hit.collider != null) {
				Debug.Log ("Pick " + hit.collider.name);
				if(hit.collider.tag == "Holdable") {
					if(!pickedUp) {
						holdScript = hit.collider.GetComponent<Holdable>();
					if(holdScript == null) {
						Debug.Log("Script added");
						hit.collider.gameObject.AddComponent("Holdable");
						holdScript = hit.collider.GetComponent<Holdable>();
					}
						holdScript.enablePickup();
						pickedUp = true;
				
					
					}
					
					
				}
				if(hit.collider.tag == "Pickup") {
					pickScript = hit.collider.GetComponent<Pickable>();
					if(pickScript == null) {
						Debug.Log("Script added");
						hit.collider.gameObject.AddComponent("Pickable");
						pickScript = hit.collider.GetComponent<Pickable>();
					}
					pickScript.PickedUp();
				}
				if(hit.collider.tag == "EnemyCore") {
					Debug.Log("Hit CORE!");
					enemyAttackedScript = hit.collider.GetComponent<EnemyFLOPickup>();
					if(enemyAttackedScript == null) {
						Debug.LogError("No script on the enemy's FLO!");}
					enemyAttackedScript.Attacked();
				}
			}
			}
		}
	}

	public void PickedUp(GameObject obj) {
		// The decision rests only on the first three characters of the object's name.
		if(obj.name.Substring(0,3) == "FLO") {
			Player.GetComponent<PlayerHealth>().restoreHealth();
			
		}
		else if(obj.name.Substring(0,3) == "Art") {
			myGameManager.GetComponent<GameManager>().artifactFound++;
			myMessageLog.GetComponent<TextAnimation>().addToList("ARTIFACT FOUND\n");
		}
	}
}
