/*
 * Gives a dropped trail light an intensity equal to the player's health when it spawns. Each
 * Update lowers the intensity by deltaTime × initialIntensity / fadeOutTime, and destroys the
 * object once intensity is at or below zero.
 */
using UnityEngine;

public class TrailingLightBehavior : MonoBehaviour {

    float fadeOutTime;
    float initialIntensity;

    GameObject Player;
    GameObject Trail;

	public bool enabled = true;
	
	// Use this for initialization
	void Start () {

        Player = GameObject.Find("Player");
        Trail = GameObject.Find("TrailEmitter");
        
        light.intensity = Player.GetComponent<PlayerHealth>().health;
        initialIntensity = light.intensity;
        // An infinite fade time makes the per-second drop initialIntensity / ∞ = 0.
        fadeOutTime = Mathf.Infinity;
	}
	
	// Update is called once per frame
	void Update () {

        if (light.intensity > 0.0f) {
            light.intensity -= Time.deltaTime * (initialIntensity/fadeOutTime);
        } else {
            light.intensity = 0.0f;
            // Reached at once for a light spawned while health is zero or below.
            Destroy(gameObject);
        }
	}

    public void setEnabled() {
        enabled = true;
    }

    public void setDisabled() {
        enabled = false;
    }
}
