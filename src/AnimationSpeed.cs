using UnityEngine;

public class AnimationSpeed : MonoBehaviour {
	
	/// <summary>
	/// Transition clips run at twice their cycle speed, so a speed of 1.0 plays each transition at
	/// 2.0.
	/// </summary>
	public float walkCycleSpeed = 1.0f;
	public float alertWalkSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		//normal walking
		animation["EnemyRobot_Walk_Normal_Transition_Start"].speed = walkCycleSpeed*2;
		animation["EnemyRobot_Walk_Cycle"].speed = walkCycleSpeed;
		animation["EnemyRobot_Walk_Normal_Transition_End"].speed = walkCycleSpeed*2;
		
		//alert walking
		animation["EnemyRobot_Walk_Alert_Transition_Start"].speed = alertWalkSpeed*2;
		animation["EnemyRobot_Walk_Alert_Cycle"].speed = alertWalkSpeed;
		animation["EnemyRobot_Walk_Alert_Transition_End"].speed = alertWalkSpeed*2;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
