/*
 * Each frame while the player's PlayerState reports Hidden, this stops the BGMPlayer's audio and
 * checks whether the player stands inside a cone in front of this object, within range and with
 * nothing in between. On a sighting it plays a sound and restarts the music after one second. It
 * also switches the robot's NavMeshAgentDestination to ChasePlayer and marks the player Found,
 * which keeps the check from running again until something resets the state to Hidden. The cone's
 * two edges are drawn as yellow debug lines. Start fills Player and BGMPlayer by name lookup
 * before Update uses them.
 */
using UnityEngine;
using System.Collections;

public class AIFoV : MonoBehaviour {	
	
	private GameObject Agent;
	private GameObject Player;
		
	private RaycastHit hit;
	private Vector3 RayDirection;
		
	public float fieldOfViewRange = 130.0f;
	public float maxViewDistance = 5.0f;
	
	public AudioClip playerFound;
	public GameObject BGMPlayer;
	
	// Use this for initialization
	void Start () {
		
		if(Agent==null){
			Agent = gameObject;			
		}
		
		if(Player==null){
			Player = GameObject.Find("Player");
		}
		
		if(BGMPlayer==null){
			BGMPlayer = GameObject.Find("BGMPlayer");
		}
		
		if(playerFound==null){
			playerFound = Resources.Load("SFXs/RPG Maker's/Shock") as AudioClip;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(Player.GetComponent<PlayerState>().playerFoundState==PlayerState.PlayerFoundState.Hidden){						
				if(BGMPlayer.audio.isPlaying){
					BGMPlayer.audio.Stop();
				}
				if(canSeePlayer()){														
						Debug.Log("Player found!");
						audio.PlayOneShot(playerFound);
						StartCoroutine(PlayFoundBGM(1f));
						Agent.GetComponent<NavMeshAgentDestination>().changeState(NavMeshAgentDestination.RobotState.ChasePlayer);
						Player.GetComponent<PlayerState>().setPlayerFoundState(PlayerState.PlayerFoundState.Found);
				}

		}
		
		// The object is turned by +half the range to draw one edge, then by minus the full range
		// to reach -half for the other. For example, 130 gives +65 then -65. The saved rotation is
		// then restored, so the real facing is unchanged; the edges are always 6 units long
		// whatever maxViewDistance is.
		Quaternion orginalRot = transform.rotation;
		transform.rotation *= Quaternion.AngleAxis((fieldOfViewRange/2),transform.up);
		Debug.DrawLine(transform.position,transform.position+6*transform.forward, Color.yellow);
		transform.rotation *= Quaternion.AngleAxis(-fieldOfViewRange,transform.up);		
		Debug.DrawLine(transform.position,transform.position+6*transform.forward, Color.yellow);
		transform.rotation = orginalRot;
				
	}
	
    public bool canSeePlayer()
    {
        RayDirection = Player.transform.position - transform.position;
        // Vector3.Angle gives 0 to 180 degrees from forward, so comparing with half the range
        // makes a symmetric cone: with 130, anything up to 65 degrees to either side passes.
        if ((Vector3.Angle(RayDirection, transform.forward)) <= (fieldOfViewRange / 2))//detect if player is within the field of view
        {            
            // The ray stops at the first collider within maxViewDistance, so a wall between them
            // hides the player; the player only counts as seen if that first hit is tagged Player.
            if (Physics.Raycast(transform.position, RayDirection, out hit, maxViewDistance))//detect if nothing blocks the view within the view distance
            {                              
                if (hit.transform.tag.Equals("Player"))
                {
                    return true;
                }
            }
        }
        return false;      
    }
	
	/// <summary>
	/// Resumes the BGMPlayer audio that the Hidden branch of Update stopped, after waitTime
	/// seconds.
	/// </summary>
	IEnumerator PlayFoundBGM(float waitTime){
			yield return new WaitForSeconds(waitTime);
			BGMPlayer.audio.Play();
	}
}
