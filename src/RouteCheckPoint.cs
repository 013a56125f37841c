using UnityEngine;

/// <summary>
/// When the player enters this trigger, it records the chosen route, removes the first robot and
/// wakes the robot for that route.
/// </summary>
public class RouteCheckPoint : MonoBehaviour {
	GameObject myGameManager;
	public string routeName;
	GameObject robot;


	// Use this for initialization
	void Start () {
		myGameManager = GameObject.Find ("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.tag == "Player")
		{
            myGameManager.GetComponent<GameManager>().pathTaken = routeName; 
			// Removing FirstRobot here means the robot is gone whichever route is taken.
			Destroy (GameObject.Find ("FirstRobot"));
			
			if (routeName == "CENTER") 
			{
				// GameObject.Find skips inactive objects, so this lookup needs the robot to be
				// active already.
				robot = GameObject.Find("CenterRobot");
				robot.SetActive(true);
				
			}
			else if (routeName == "SIDE")
			{
				robot = GameObject.Find("NorthRobot");
				robot.SetActive(true);
			}
			else if (routeName == "LOWER") 
			{
				robot = GameObject.Find("LowerRobot");
				robot.SetActive(true);
			}
			
			// The checkpoint destroys itself, so the route is recorded once.
			Destroy (gameObject);
		}
	}
}
