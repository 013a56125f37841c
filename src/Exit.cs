/*
 * Title-menu item that quits the application when clicked. Each Update casts a ray from
 * TitleCamera through the mouse position. While the ray hits this object, it plays the cursor
 * sound once per entry, sets GameManager's cursorActive, turns on both sparkle emitters and moves
 * lerpval toward 1. When the ray misses, it does the reverse. The text material's colour is
 * blended by lerpval every frame. A left click switches to Clicked, and the next frame calls
 * Application.Quit.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

	public Material ExitTextMat;
	public Color initialColor = Color.gray;
	public Color targetColor = Color.yellow;
	
	GameObject TitleCamera;
	GameObject Sparkle1;
	GameObject Sparkle2;

	float lerpval;
	/// <summary>
	/// Seconds the highlight takes to go fully from 0 to 1, or back.
	/// </summary>
	public float time = 1;
	
	bool mouseOvered = false;
	/// <summary>
	/// Hover handling runs only while this is None.
	/// </summary>
	StartState start = StartState.None;

	GameObject myGameManager;

	// Use this for initialization
	void Start () {
		TitleCamera = GameObject.Find ("TitleCamera");
		Sparkle1 = GameObject.Find ("SparkleParticles");
		Sparkle2 = GameObject.Find ("SparkleParticlesSecondary");
		
		lerpval = 0.0f;

		myGameManager = GameObject.Find ("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Ray ray = TitleCamera.camera.ScreenPointToRay(Input.mousePosition);

		if (start == StartState.None) { //not clicked yet
			//if the ray intersects the gameObject's Collider
			//(i.e. the cursor is currently over the GameObject)
					if (Physics.Raycast (ray, out hit, 1000) && hit.collider.name == this.name) {
							if (mouseOvered == false) {
									myGameManager.GetComponent<GameManager> ().cursorActive = true;
									mouseOvered = true;
									// Requires a TitleSound on the same object.
									AudioSource.PlayClipAtPoint (GetComponent<TitleSound> ().getSound ("Cursor"), this.transform.position);
							}		

							if (lerpval < 1.0f) {
									// With time = 1, lerpval grows by deltaTime each frame and
									// reaches 1 after about one second. Overshoot is clamped on a
									// later frame.
									lerpval += Time.deltaTime * 1 / time;
							} else {
								lerpval = 1.0f;
							}

							Sparkle1.particleEmitter.emit = true;
							Sparkle2.particleEmitter.emit = true;
				
							if (Input.GetMouseButtonDown (0)) {
									start = StartState.Clicked;
							}
					} else {
						// cursorActive is cleared on every frame the cursor is off this item.
						myGameManager.GetComponent<GameManager> ().cursorActive = false;
						mouseOvered = false;

						if (lerpval > 0.0f) {
								lerpval -= Time.deltaTime * 1 / time;
						} else {
							lerpval = 0.0f;
						}

						Sparkle1.particleEmitter.emit = false;
						Sparkle2.particleEmitter.emit = false;
					}
				
		} else if (start == StartState.Clicked) {
				myGameManager.GetComponent<GameManager> ().cursorActive = false;
				// Runs on the frame after the click.
				Application.Quit();
		} else if (start == StartState.AnimationPlaying) {
				if(TitleCamera.audio.volume > 0.0f)
				{
					TitleCamera.audio.volume -= Time.deltaTime * 0.2f;
				}
				else
				{
					TitleCamera.audio.volume = 0.0f;
				}
		}


		ExitTextMat.color = Color.Lerp(initialColor, targetColor, lerpval);
	}

	enum StartState {None, Clicked, AnimationPlaying, 
		AnimationDone, Starting};
}
