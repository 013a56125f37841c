using UnityEngine;
using System;

using Pathfinding.Util;

/* Inspector helper that keeps a unique GUID for this object in the scene.
 * A new GUID is created when none is stored or when another helper already uses the same one.
 */
[ExecuteInEditMode]
public class UnityReferenceHelper : MonoBehaviour {
	
	[HideInInspector]
	[SerializeField]
	private string guid;
	
	public string GetGUID () {
		return guid;
	}
	
	/// <summary>
	/// Runs the same check as an Inspector reset, so a duplicated object gets its own GUID when it
	/// loads.
	/// </summary>
	public void Awake () {
		Reset ();
	}
	
	public void Reset () {
		if (guid == null || guid == string.Empty) {	
			guid = Pathfinding.Util.Guid.NewGuid().ToString();
			Debug.Log ("Created new GUID - "+guid);
		} else {
			UnityReferenceHelper[] helpers = FindObjectsOfType (typeof(UnityReferenceHelper)) as UnityReferenceHelper[];
			foreach (UnityReferenceHelper rh in helpers) {
				// Stops at the first clash; the newly created GUID is not compared again.
				if (rh != this && guid == rh.guid) {
					guid = Pathfinding.Util.Guid.NewGuid ().ToString ();
					Debug.Log ("Created new GUID - " + guid);
					return;
				}
			}
		}
	}
}
