// Stand-in for the iTween plug-in: the tweens are only seen on screen, so playing an event prints its name.
using System;
using System.Linq;
using UnityEngine;

public class iTween
{
	/// <summary>Only adds the fade overlay, which draws nothing here.</summary>
	public static void CameraFadeAdd() { }
}

public class iTweenEvent : MonoBehaviour
{
	public string tweenName;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		iTweenEvent found = obj.GetComponents<iTweenEvent>().FirstOrDefault(e => e.tweenName == name);
		if (found == null) throw new ArgumentException("No iTweenEvent named " + name + " on " + obj.name);
		return found;
	}

	public void Play() { Debug.Log("iTween: " + tweenName + " on " + name); }
}
