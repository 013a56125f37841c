/*
 * Makes a title-screen object glow while the mouse is over it and opens the credit screen on a
 * left click. Each frame Update casts a ray from the camera found in Start through the mouse
 * position. A hit on a collider with this object's name raises lerpval, turns both sparkle
 * emitters on and, on the first hovered frame, sets the GameManager's cursorActive and plays the
 * cursor sound. No hit, or a hit on another collider, lowers lerpval and clears those flags.
 */
using UnityEngine;

public class Credit : MonoBehaviour
{
	public Material NewGameTextMat;
	public Color initialColor = Color.gray;
	public Color targetColor = Color.yellow;
	public float time = 1.0f;
	public GameObject NewGameLight;
	
	private GameObject TitleCamera;
	private GameObject Sparkle1;
	private GameObject Sparkle2;
	private float lerpval;
	
	private bool mouseOvered = false;
	private enum StartState {None, Clicked, AnimationPlaying, AnimationDone, Starting};
	private StartState start = StartState.None;
	
	private GameObject myGameManager;
	
	// Use this for initialization
	void Start ()
	{
		TitleCamera = GameObject.Find("TitleCamera");
		Sparkle1 = GameObject.Find("SparkleParticles");
		Sparkle2 = GameObject.Find("SparkleParticlesSecondary");
		
		lerpval = 0f;
		myGameManager = GameObject.Find("GameManager");
	}
	
	// Update is called once per frame
	void Update ()
	{
		Ray cameraRay = TitleCamera.camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(start == StartState.None)
		{
				if(Physics.Raycast(cameraRay, out hit, 1000.0f) && hit.collider.name == this.name)
				{
					if( mouseOvered == false )
					{
						myGameManager.GetComponent<GameManager>().cursorActive = true;
						mouseOvered = true;
						AudioSource.PlayClipAtPoint( GetComponent<TitleSound>().getSound("Cursor") , transform.position );
					}
					
					if(lerpval < 1f)
					{
						// lerpval grows by deltaTime/time each frame. With time 1 at 60 frames a
						// second it reaches 1 after about 60 frames, and it may pass 1 by one step
						// before the else branch clamps it.
						lerpval += Time.deltaTime * 1f / time;
					}
					else
					{
						lerpval = 1f;
					}
					
					Sparkle1.particleEmitter.emit = true;
					Sparkle2.particleEmitter.emit = true;
					
					if(Input.GetMouseButtonDown(0))
					{	
						iTweenEvent.GetEvent(TitleCamera, "CreditScreen").Play();
						
						myGameManager.GetComponent<GameManager>().creditScreen = true;
						
					}
				}
				else
				{
					// This branch runs when the ray hits nothing or a different collider.
					myGameManager.GetComponent<GameManager>().cursorActive = false;
					mouseOvered = false;
					if (lerpval > 0f)
					{
						lerpval -= Time.deltaTime * 1f / time;
					}
					else
					{
						lerpval = 0f;
					}
					
					Sparkle1.particleEmitter.emit = false;
					Sparkle2.particleEmitter.emit = false;
				}
		}
		
		NewGameTextMat.color = Color.Lerp(initialColor, targetColor, lerpval);
	}
}
