using UnityEngine;

/// <summary>
/// When the player enters this trigger, it records the chosen route, removes the first robot and
/// wakes the robot for that route.
/// </summary>
public class RouteCheckPoint : MonoBehaviour {
	GameObject myGameManager;
	public string routeName;
	public GameObject robot;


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
				// GameObject.Find skips inactive objects, so a robot that waits inactive is set in
				// the Inspector; the lookup is only a fallback.
				if (robot == null) robot = GameObject.Find("CenterRobot");
				robot.SetActive(true);
				
			}
			else if (routeName == "SIDE")
			{
				if (robot == null) robot = GameObject.Find("NorthRobot");
				robot.SetActive(true);
			}
			else if (routeName == "LOWER") 
			{
				if (robot == null) robot = GameObject.Find("LowerRobot");
				robot.SetActive(true);
			}
			
			// The checkpoint destroys itself, so the route is recorded once.
			Destroy (gameObject);
		}
	}
}
