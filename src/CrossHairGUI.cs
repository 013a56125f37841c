/*
 * Draws a 20-by-20 crosshair at the centre of the screen whose texture shows what the player's
 * view ray hits. Update sorts the hit by tag into a PlayerAim value, and OnGUI picks the matching
 * texture. Charger or Pickup counts as helpful, Enemy or EnemyCore as hostile, and anything else
 * or no hit as neutral.
 */
using UnityEngine;

[RequireComponent (typeof(GUIText))]

public class CrossHairGUI : MonoBehaviour {

	public Texture2D neutral;
	public Texture2D helpful;
	public Texture2D hostile;
	
	public enum PlayerAim{
		Neutral,
		Helpful,
		Hostile
	}
	PlayerAim aimingAt;
	
	public GameObject Player;
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
		if(Player == null) {
			Player = GameObject.Find("Player");
		}
	}

	// Update is called once per frame
	void Update () {
		hit = Player.GetComponent<P_Raycast>().checkClicked(hit);
		if(hit.collider == null) {
			aimingAt = PlayerAim.Neutral;
		}
		else if(hit.collider.tag == "Charger" || hit.collider.tag == "Pickup") {
			aimingAt = PlayerAim.Helpful;
		}
		else if(hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyCore") {
			aimingAt = PlayerAim.Hostile;
		}
		else {
			aimingAt = PlayerAim.Neutral;
		}
	}
	void OnGUI () {
		if(aimingAt == PlayerAim.Neutral) {
			// Subtracting half the size, 10 pixels, centres the square: on a 1920x1080 screen its
			// corner is at (950, 530).
			GUI.DrawTexture(new Rect(Screen.width / 2 - (20/2), Screen.height / 2 -(20/2) ,20,20), neutral);
		}
		else if (aimingAt == PlayerAim.Helpful) {
			GUI.DrawTexture(new Rect(Screen.width / 2 - (20/2), Screen.height / 2 -(20/2) ,20,20), helpful);
		}
		else if (aimingAt == PlayerAim.Hostile) {
			GUI.DrawTexture(new Rect(Screen.width / 2 - (20/2), Screen.height / 2 -(20/2) ,20,20), hostile);
		}
	}
}
