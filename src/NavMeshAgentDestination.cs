/*
 * Runs a robot enemy as a state machine in Update. While Patrolling it steps through Waypoint in a
 * loop. In ChasePlayer it steers at the player each frame, then attacks within attackDistance or
 * gives up beyond AIFoV.maxViewDistance. GettingAttacked halts the robot and makes it Dead after 3
 * seconds, and Dead counts a kill on the GameManager and destroys the robot. The public
 * changeState also changes the particle speed and the walk animations, while the coroutine
 * overload changes only the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class NavMeshAgentDestination : MonoBehaviour {       
    public enum RobotState { Patrolling, ChasePlayer, Attacking, GettingAttacked, Dead };
	public GameObject Agent;
	public GameObject Player;
	public List<Transform> Waypoint;
	public GameObject myFLOParticle;
	
	public float remainingDistanceSwitch = 1.0f;
	public float attackDistance = 1.0f;

	public float forceMultiplier = 10.0f; 

	/// <summary>
	/// It starts at 1 because Start already sends the agent to Waypoint[0].
	/// </summary>
	public int waypointIndex = 1;
	
	private GameObject myGameManager;
	private RobotState state;
	private string animationPlaying;
	private float remainingDistance;
	private Vector3 destination;
	
	private float initialFLOSpeed=2.5f;
	private float alertFLOSpeed=5.0f;
	
	// Use this for initialization
	void Start () {
		if(Agent==null){
			Agent = gameObject;
		}
		
		if(Player==null){
			Player = GameObject.Find("Player");
		}
	
		if(myFLOParticle==null){
            Debug.LogError("Hit box for " + name + " is not set in its NaveMeshAgent script!");	
		}
		
		// Indexing Waypoint[0] assumes the list has at least one entry.
		if(Waypoint[0]==null){
			Debug.LogError("Waypoint for "+Agent.gameObject.name+" is not set!");
		}
        
		//initializing robot's state and destination
		Agent.GetComponent<NavMeshAgent>().destination=Waypoint[0].position;		                                      
				
		myGameManager = GameObject.Find ("GameManager");
		
		ParticleSystem ps = myFLOParticle.particleSystem;
		ParticleSystemRenderer psr = (ParticleSystemRenderer) ps.renderer;
	}
	
	// Update is called once per frame
	void Update () {
        
        //PATROLLING state - controlling robot's destination
        if (state == RobotState.Patrolling) {
			if(!Agent.animation.isPlaying)
				Agent.animation.CrossFade("EnemyRobot_Walk_Cycle");
            if (Agent.GetComponent<NavMeshAgent> ().remainingDistance < remainingDistanceSwitch) {
				// With the post-increment, the current index is used and then advanced; with three
				// waypoints, index 2 targets Waypoint[2], becomes 3 and is wrapped to 0 below.
				Agent.GetComponent<NavMeshAgent>().destination=Waypoint[waypointIndex++].position;
				if (waypointIndex >= Waypoint.Count) {
					waypointIndex = 0; //cycle waypoints
				}
			}
			remainingDistance = Agent.GetComponent<NavMeshAgent> ().remainingDistance;
			destination = Agent.GetComponent<NavMeshAgent> ().destination;
		//CHASE PLAYER state - controlling robot's destination and conditions
        }else if(state == RobotState.ChasePlayer){
			if(!Agent.animation.isPlaying)
				Agent.animation.CrossFade("EnemyRobot_Walk_Alert_Cycle");
			destination=Player.transform.position;
			remainingDistance = Vector3.Distance(destination, Agent.transform.position);
			Agent.GetComponent<NavMeshAgent>().destination=destination;			
			// Setting state directly skips changeState, so the animations and particle speed stay
			// as in chase and the player's found state stays Found.
			if(remainingDistance<attackDistance){
				//attack the player, then change state to patrolling
				Player.GetComponent<PlayerAttacked>().Attacked(transform.forward*forceMultiplier);
				Player.GetComponent<PlayerState>().playerState = PlayerState.PlayerStateEnum.BeingAttacked;			
				state = RobotState.Patrolling;
			}else if(remainingDistance>Agent.GetComponent<AIFoV>().maxViewDistance){
				// Giving up uses changeState to restore the patrol animations and particles, and
				// resetting the player to Hidden lets AIFoV detect again.
				changeState(RobotState.Patrolling);
				Player.GetComponent<PlayerState>().setPlayerFoundState(PlayerState.PlayerFoundState.Hidden);
			}
		//GETTING ATTACKED state - the robot stops and is set to dead after a delay
		}else if(state == RobotState.GettingAttacked){		
			destination = transform.position;
			Agent.GetComponent<NavMeshAgent>().destination=destination;
			// Update runs every frame in this state, so each frame starts another 3-second
			// coroutine; the first one to finish sets Dead.
			StartCoroutine(changeState(3.0f, RobotState.Dead));
				
		//DEAD state - remove the robot GameObject from the scene
		}else if(state == RobotState.Dead){
			// Destroy takes effect after the current frame, so Dead is handled in a single Update
			// and counted once.
			myGameManager.GetComponent<GameManager>().enemyNeutralized++;
			Destroy(gameObject);
		}
	}
	
	public void changeState(RobotState destinationState){
		state=destinationState;
		
		ParticleSystem ps = myFLOParticle.particleSystem;
		ParticleSystemRenderer psr = (ParticleSystemRenderer) ps.renderer;
		
		// Attacking, GettingAttacked and Dead reach the default case: the state changes but the
		// particles and animations are left as they were.
		switch(state){
		case RobotState.ChasePlayer:
			psr.velocityScale=alertFLOSpeed;			
			// ClampForever holds the outgoing walk cycle and Loop lets the incoming one repeat.
			// The queued clips play after the current animation ends: first the old gait's end
			// transition, then the new gait's start transition.
			Agent.animation["EnemyRobot_Walk_Cycle"].wrapMode=WrapMode.ClampForever;
			Agent.animation["EnemyRobot_Walk_Alert_Cycle"].wrapMode=WrapMode.Loop;
			
			Agent.animation.PlayQueued("EnemyRobot_Walk_Normal_Transition_End");
			Agent.animation.PlayQueued("EnemyRobot_Walk_Alert_Transition_Start");
		break;
		
		case RobotState.Patrolling:
			psr.velocityScale=initialFLOSpeed;			
			Agent.animation["EnemyRobot_Walk_Alert_Cycle"].wrapMode=WrapMode.ClampForever;
			Agent.animation["EnemyRobot_Walk_Cycle"].wrapMode=WrapMode.Loop;
			
			Agent.animation.PlayQueued("EnemyRobot_Walk_Alert_Transition_End");
			Agent.animation.PlayQueued("EnemyRobot_Walk_Normal_Transition_Start");		
		break;
		
		default:
		break;	
		}
		
	}
        	
	
	IEnumerator changeState(float waitTime, RobotState destinationState){
		yield return new WaitForSeconds(waitTime);
		state=destinationState;
	}
	
}
