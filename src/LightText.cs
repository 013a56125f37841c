/*
 * Shows player health as a percentage on the TextMesh and ties the health particle's lifetime to
 * it. Every frame, health divided by playerFullHealth is written as text. While healthDecreasable
 * is true, the particle start lifetime scales by the same ratio. SetHealthDecreasable(false) and
 * RecoverHealth reset the lifetime to its full value.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LightText : MonoBehaviour {
	
	public GameObject Player;
    public GameObject HealthParticle; 
	
	public float playerFullHealth = 1.0f;
    /// <summary>
    /// Particle lifetime at full health.
    /// </summary>
    public float initialPartcleLifetime = 4.0f;
    public bool healthDecreasable = true;
	
	// Use this for initialization
	void Start () {
		
		if(Player == null)
		{
			Player = GameObject.Find ("Player");
		}
		
        if (HealthParticle == null) {
            HealthParticle = GameObject.Find ("HealthParticle");
        }
		
	}
	
	// Update is called once per frame
	void Update () {
		// Health 0.75 with playerFullHealth 1 gives "FLO: 75%". The "0" format rounds to a whole
		// number.
		GetComponent<TextMesh>().text = "FLO: " + (Player.GetComponent<PlayerHealth>().health/playerFullHealth*100.0f).ToString("0") + "%"; //text to be displayed

        if (healthDecreasable) {
            // Half health with an initial lifetime of 4 gives 2 s.
            HealthParticle.particleSystem.startLifetime = Player.GetComponent<PlayerHealth>().health/playerFullHealth * initialPartcleLifetime;
        }
	}

    public void SetHealthDecreasable(bool decreasable) {
        if (decreasable) {
            healthDecreasable = true;
        } else {
            healthDecreasable = false;
            // Holds the lifetime at its full value while health is not decreasing.
            HealthParticle.particleSystem.startLifetime = initialPartcleLifetime;
        }
    }
	
    public void RecoverHealth() {
        HealthParticle.particleSystem.startLifetime = initialPartcleLifetime;
    }
    

}
