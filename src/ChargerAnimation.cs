/*
 * Runs a latch on the parent object as a four-state machine. Clicked acts only when Closed: it
 * starts the opening animation and sound and spawns an orb under Keypad/OrbSpawnPosition. It logs
 * the use and, 2.2 seconds later, tags the orb Pickup. Update moves Opening or Closing on to
 * Opened or Closed once the parent's animation stops playing. When the latch is Opened and the orb
 * reference reads null, for example after the orb is destroyed, Update calls Close.
 */
using UnityEngine;
using System.Collections;

public class ChargerAnimation : MonoBehaviour {
	private enum ChargerState{Opened, Opening, Closed, Closing};
	private GameObject Charger;
	private GameObject spawnedOrb;
	private Transform orbPosition;
	
	private AudioClip openingLatch;
	private AudioClip closingLatch;
	private AudioClip clickSound;
	
	public GameObject orb;
	public string chargerName;
	public int chargerID;
	private int useCount=0;
	
	private ChargerState state = ChargerState.Closed;
	
	private GameObject myGameManager;
	private GameObject player;
	
	// Use this for initialization
	void Start () {
		Charger = gameObject.transform.parent.gameObject;
		orbPosition = Charger.transform.Find("Keypad/OrbSpawnPosition");
		
		openingLatch = Resources.Load("SFXs/Open_Latch_alt") as AudioClip;
		closingLatch = Resources.Load("SFXs/Close_Latch_alt") as AudioClip;
		clickSound = Resources.Load("SFXs/Open_Latch") as AudioClip;
				
		myGameManager = GameObject.Find("GameManager");
		player = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(!Charger.animation.isPlaying)
		{
			if(state == ChargerState.Closing)
			{
				state = ChargerState.Closed;				
			}
			else if(state == ChargerState.Opening)
			{
				state = ChargerState.Opened;
			}
		}
		
		
		// Unity objects compare equal to null once destroyed, so removing the orb from the scene
		// is enough to trigger the close.
		if(spawnedOrb==null && state==ChargerState.Opened){
			Close();
		}
	}
	
	public void Clicked ()
	{
		if(state == ChargerState.Closed)
		{
			state = ChargerState.Opening;
			Charger.animation.CrossFade("Opening_Latch");
			audio.clip = openingLatch;
			audio.Play();
			spawnedOrb = (GameObject)Instantiate(orb,orbPosition.position,transform.rotation);
			// The orb stays untagged until the delayed coroutine tags it Pickup, so it is not
			// tagged Pickup while the latch is still opening.
			spawnedOrb.tag = "Untagged";
			spawnedOrb.transform.parent = orbPosition;
			RecordUsage();
			StartCoroutine(playClickSound(2.2f, spawnedOrb));
		}
	}
	
	/// <summary>
	/// Builds a tab-separated line from chargerName, a running use count, player health times 100
	/// truncated, and the time elapsed since GameManager.startTime as minutes:seconds. For example,
	/// health 0.756 and 125 seconds give 75 and 2:5; seconds are not zero-padded.
	/// </summary>
	private void RecordUsage() {
		string logEntry;
		int health;
		int duration_m, duration_s;
		int duration = 0;
		
		int time = (int) Time.time;
		useCount++;
		health = (int) (player.GetComponent<PlayerHealth>().health*100);
		duration = time-myGameManager.GetComponent<GameManager>().startTime;
		duration_m = duration/60;
		duration_s = duration%60;
		
		logEntry = chargerName+"\t"+useCount+"\t"+health.ToString()+"\t"+duration_m.ToString()+":"+duration_s.ToString();
		
		myGameManager.GetComponent<GameManager>().AddChargerLog(logEntry);
	}
	
	private void Close(){
		state = ChargerState.Closing;
		audio.clip = closingLatch;
		audio.Play();
		Charger.animation.CrossFade("Closing_Latch");
	}
	
	IEnumerator playClickSound(float waitTime){
		yield return new WaitForSeconds(waitTime);
		audio.PlayOneShot(clickSound);
	}
	
	/// <summary>
	/// This overload, the one Clicked uses, also tags the spawned orb Pickup after the delay.
	/// </summary>
	IEnumerator playClickSound(float waitTime, GameObject FLO){
		yield return new WaitForSeconds(waitTime);
		audio.PlayOneShot(clickSound);
		FLO.tag = "Pickup";
	}
}
