/*
 * Attacked puts the linked robot into GettingAttacked, spawns the FLO prefab here turned toward
 * the player and calls PickedUp on it at once. Start caches the robot's NavMeshAgentDestination,
 * so Robot must be assigned before then.
 */
using UnityEngine;

public class EnemyFLOPickup : MonoBehaviour {
	public GameObject Player;
	public GameObject Robot;
	public GameObject FLO;
	public GameObject FLOClone;
	
	private NavMeshAgentDestination RobotStateScript;
	
	// Use this for initialization
	void Start () {
	    if(Player==null){
			Player = GameObject.Find("Player");
		}
		
		if(Robot==null){
			Debug.LogError("Robot would need to be defined for all EnemyFLOPickup scripts!");
		}	
		
		if(FLO==null){
			Debug.LogError("FLO prefab needs to be attached to all EnemyFLOPickup scripts!");
		}
			
		RobotStateScript = Robot.GetComponent<NavMeshAgentDestination>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Attacked(){
		RobotStateScript.changeState(NavMeshAgentDestination.RobotState.GettingAttacked);
        Quaternion rot = transform.rotation;
        // Rotating by the angle between forward and the direction to the player, about their cross
        // product, turns forward onto that direction. If the player is straight ahead, the angle
        // is zero and the rotation is unchanged.
        rot *= Quaternion.AngleAxis(Vector3.Angle(transform.forward,Player.transform.position-transform.position),Vector3.Cross(transform.forward,Player.transform.position-transform.position));
		FLOClone = (GameObject)Instantiate(FLO, transform.position, rot);
		FLOClone.GetComponent<Pickable>().PickedUp();
	}
}
