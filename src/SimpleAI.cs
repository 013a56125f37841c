using UnityEngine;
using System.Collections;
using Pathfinding;

public class SimpleAI : MonoBehaviour {
	
	public GameObject Player;
	public Vector3 targetPosition;
	public float speed = 100;
	public float nextWaypointDistance=3;
	public float rotationSpeed=50;
	
	private Vector3 Waypoint1;
	private Vector3 Waypoint2;
	private int currentDestination = 1;
	
	private Seeker seeker;
	private CharacterController controller;
	public Path path;
	private int currentWaypoint = 0;
	
	public void Start () {
		Player = GameObject.Find ("Player");
		
		Waypoint1 = GameObject.Find ("Waypoint_1").transform.position;
		Waypoint2 = GameObject.Find ("Waypoint_2").transform.position;
		
		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController> ();
			
		targetPosition = Waypoint1;
		
		// Restarts itself every 0.5 seconds, so targetPosition changes take effect on the next
		// path.
		StartCoroutine (RecalculatePath (0.5f));
	}
                       
	
	/// <summary>
	/// Failed paths are ignored and the previous path is kept.
	/// </summary>
	public void OnPathComplete (Path p) {
		if (!p.error) {
			path = p;
			currentWaypoint =0;
		}
	}
	
	
	// Called every physics step
	public void FixedUpdate () {
		
		if(Player.GetComponent<PlayerState>().playerFoundState==PlayerState.PlayerFoundState.Found){
			targetPosition = Player.transform.position;
			speed = 100;
		}
		
		if(path==null)
			return;
		
		// At the end of the path while not found, the target swaps to the other waypoint; the new
		// path arrives with the next recalculation.
		if(currentWaypoint>=path.vectorPath.Count)
		{
			if(Player.GetComponent<PlayerState>().playerFoundState!=PlayerState.PlayerFoundState.Found)
			{
				//path complete
				SetNextDestination();
				path = null;
			}
			return;
		}			
		
		Vector3 dir = (path.vectorPath[currentWaypoint]-transform.position).normalized;
		// SimpleMove takes units per second and applies gravity: 100 times a 0.02 step gives 2
		// units per second.
		dir *= speed*Time.fixedDeltaTime;
		controller.SimpleMove (dir);
						
		Vector3 orthVect;
		// Angle in radians; the sign of the cross product against up picks which way to turn.
		float ang = Mathf.Acos(Vector3.Dot(transform.forward.normalized,dir.normalized));			
		if(Vector3.Dot(Vector3.Cross(transform.forward.normalized,dir.normalized),transform.up)>0){
			orthVect = transform.up;			
		}else{
			orthVect = -transform.up;			
		}
		// Radians times rotationSpeed used as degrees: 0.5 times 50 turns 25 degrees per second.
		transform.rotation *= Quaternion.AngleAxis((ang*rotationSpeed)*Time.deltaTime,orthVect);
		
		//Warning: this code will cause problems if the AI is supposed to walk next to a path. It will never reach its targets then because it will constantly overshoot
		//so it will get the next waypoint when it is the closest waypoint to the AI. This works well in almost all circumstances
		if(Vector3.Distance (transform.position,path.vectorPath[currentWaypoint])<nextWaypointDistance){
			currentWaypoint++;
			return;
		}			
		
	}
	
	private void SetNextDestination(){
		if(currentDestination==1){
			targetPosition = Waypoint2;
			currentDestination=2;
		}else{
			targetPosition = Waypoint1;
			currentDestination=1;
		}
	}
	
	IEnumerator RecalculatePath (float waitTime) {
		yield return new WaitForSeconds (waitTime);
		seeker.StartPath (transform.position, targetPosition, OnPathComplete);	
		StartCoroutine(RecalculatePath(waitTime));
	}
	
}
