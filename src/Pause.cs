/*
 * Escape toggles pause. Pausing sets timeScale to 0 and disables both MouseLook components and the
 * CharacterMotor. Unpausing sets timeScale to 1 and enables them again. Update still runs at
 * timeScale 0, so the key is read while paused.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public GameObject Player;
    public GameObject PlayerCamera;

    bool paused = false;

	// Use this for initialization
	void Start () {
        if (Player == null)
        {
            Player = GameObject.Find("Player");
        }
        if (PlayerCamera == null)
        {
            PlayerCamera = GameObject.Find("Player Camera");
        }

	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = !paused;
            Pausing();
        }
	}

    void Pausing()
    {
        if (paused)
        {
            // Stops deltaTime-driven movement and WaitForSeconds coroutines.
            Time.timeScale = 0;
            Player.GetComponent<MouseLook>().enabled = false;
            Player.GetComponent<CharacterMotor>().enabled = false;
            PlayerCamera.GetComponent<MouseLook>().enabled = false;
        }
        else
        {
            // Always restores 1, not whatever scale was in use before pausing.
            Time.timeScale = 1;
            Player.GetComponent<MouseLook>().enabled = true;
            Player.GetComponent<CharacterMotor>().enabled = true;
            PlayerCamera.GetComponent<MouseLook>().enabled = true;
        }
    }
}
