/*
 * Supplies title-screen clips by name. Start uses the Inspector clips, or loads them from
 * Resources when unset, and stores them under "Cursor" and "Wind". getSound looks the name up in
 * the dictionary, so any other name, or a call before Start, throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleSound : MonoBehaviour {
	
	public AudioClip CursorSelect;
	public AudioClip Wind;
	Dictionary<string, AudioClip> titleAudios = new Dictionary<string, AudioClip>();


	// Use this for initialization
	void Start () {
		
		if(CursorSelect == null){
			CursorSelect = Resources.Load("SFXs/RPG Maker's/Cursor") as AudioClip;
		}	
		
		if (Wind == null) {
			Wind = Resources.Load("SFXs/RPG Maker's/Wind") as AudioClip;
		}

		titleAudios.Add ("Cursor", CursorSelect);
		titleAudios.Add ("Wind", Wind);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public AudioClip getSound(string sound)
	{
		return titleAudios [sound];
	}
}
