/*
 * Title-menu item that starts the game. Hover handling matches the quit item: a raycast from
 * TitleCamera, the cursor sound, cursorActive, sparkles and a colour blend. A click plays the Wind
 * sound and moves to Clicked. On the next frame, Clicked plays the "Move Light" and "Change Color"
 * events on NewGameLight and asks the CameraFade on TitleCamera to start its fade-out timer. It
 * then moves to AnimationPlaying, where the title camera's audio volume falls by 0.2 per second.
 * The scene change itself is left to CameraFade.
 */
using UnityEngine;

public class Mouse : MonoBehaviour {

	public Material NewGameTextMat;
	public Color initialColor = Color.gray;
	public Color targetColor = Color.yellow;
	public GameObject NewGameLight;
	
	GameObject TitleCamera;
	GameObject Sparkle1;
	GameObject Sparkle2;

	float lerpval;
	public float time = 1;
	
	bool mouseOvered = false;
	/// <summary>
	/// Clicked lasts a single frame, so the animations and the fade-out timer start only once.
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
									AudioSource.PlayClipAtPoint (GetComponent<TitleSound> ().getSound ("Cursor"), this.transform.position);
							}		

							if (lerpval < 1.0f) {
									lerpval += Time.deltaTime * 1 / time;
							} else {
								lerpval = 1.0f;
							}

							Sparkle1.particleEmitter.emit = true;
							Sparkle2.particleEmitter.emit = true;
				
							if (Input.GetMouseButtonDown (0)) {
									start = StartState.Clicked;
									AudioSource.PlayClipAtPoint (GetComponent<TitleSound> ().getSound ("Wind"), this.transform.position);
							}
					} else {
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
				Debug.Log ("Playing iTween");
				iTweenEvent.GetEvent(NewGameLight, "Move Light").Play();
				iTweenEvent.GetEvent(NewGameLight, "Change Color").Play();
				// CameraFade waits 1.5 s, fades out, then loads its nextScene after its own timer.
				TitleCamera.GetComponent<CameraFade>().StartFadeOutTimer();
				start = StartState.AnimationPlaying;
		} else if (start == StartState.AnimationPlaying) {
				if(TitleCamera.audio.volume > 0.0f)
				{
					// At 0.2 per second, a volume of 1 reaches 0 after 5 s.
					TitleCamera.audio.volume -= Time.deltaTime * 0.2f;
				}
				else
				{
					TitleCamera.audio.volume = 0.0f;
				}
		}


		// Applied every frame, including after the click, so the highlight keeps whatever lerpval
		// last reached.
		NewGameTextMat.color = Color.Lerp(initialColor, targetColor, lerpval);
	}
	enum StartState {None, Clicked, AnimationPlaying, 
		AnimationDone, Starting};
}
