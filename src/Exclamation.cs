/*
 * Each frame, this shows every child renderer while the player's state is Found and hides them
 * otherwise. Start hides them first.
 */
using UnityEngine;

public class Exclamation : MonoBehaviour {
	public GameObject Player;
	
	public Renderer[] Children;
	
	// Use this for initialization
	void Start () {
	    Player = GameObject.Find("Player");		
		Children = GetComponentsInChildren<Renderer>();
		
		foreach(Renderer rend in Children)
		{
			rend.enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Player.GetComponent<PlayerState>().playerFoundState == PlayerState.PlayerFoundState.Found)
		{
			foreach(Renderer rend in Children)
			{
				rend.enabled = true;
			}
		}
		else
		{
			foreach(Renderer rend in Children)
			{
				rend.enabled = false;
			}
		}
	}
}
