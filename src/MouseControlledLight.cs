using UnityEngine;

public class MouseControlledLight : MonoBehaviour {

	GameObject TitleCamera;

	// Use this for initialization
	void Start () {
		TitleCamera = GameObject.Find ("TitleCamera");
	}
	
	// Update is called once per frame
	void Update () {

		// The mouse z is 0 here, so the light sits at the camera's near plane under the cursor.
		transform.position = TitleCamera.camera.ScreenToWorldPoint(Input.mousePosition);
	}
}
