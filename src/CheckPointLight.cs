/*
 * Lights a checkpoint lamp once the player comes within the lamp's own Light range. Start hides
 * the light at intensity 0. After the first entry, Update raises intensity by 0.1 per frame toward
 * 8, whether or not the player stays near.
 */
using UnityEngine;

public class CheckPointLight : MonoBehaviour {
	
	public enum LightState
	{
		off,litting,lit
	};
	private LightState state;
	private GameObject player;
	public bool lit;
	public bool litting;
	void Start () {
		player = GameObject.Find ("Player");
		lit = false;
		litting = false;
		state = LightState.off;

		gameObject.GetComponent<Light>().enabled = lit;
		gameObject.GetComponent<Light>().intensity = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(InRange(gameObject.transform.position,player.transform.position) && !litting){
			gameObject.GetComponent<Light>().enabled = true;
			litting = true;
			lit = true;
		}
		if(litting && gameObject.GetComponent<Light>().intensity < 8){
			gameObject.GetComponent<Light>().intensity += 0.1f;
		}
		if(gameObject.GetComponent<Light>().intensity == 8) {
			lit = true;
			return;
		}
	}

	/// <summary>
	/// Straight-line distance between the two points: an offset of (3,4,0) gives 5, which is in
	/// range if the light's range is at least 5.
	/// </summary>
	bool InRange(Vector3 start,Vector3 end){
		float dis,xDis,yDis,zDis;

		xDis = Mathf.Pow(end.x-start.x,2);
		yDis = Mathf.Pow (end.y-start.y,2);
		zDis = Mathf.Pow (end.z-start.z,2);

		dis = Mathf.Sqrt (xDis + yDis + zDis);

		if(dis <= gameObject.GetComponent<Light>().range)
			return true;
		else
			return false;
	}
}
