/*
 * Types queued text onto the attached GUIText one character per FixedUpdate and plays the
 * AudioSource, with randomly varied pitch, every few characters. addToList appends a message to
 * the pending buffer, records its length and starts a coroutine that, after the display time, sets
 * a flag so FixedUpdate trims characters from the front of the shown text until that message's
 * length is gone. A one-slot semaphore lets one erase run at a time, and FixedUpdate releases it
 * when an erase finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;


[RequireComponent (typeof (AudioSource))]
public class TextAnimation : MonoBehaviour {

	#region Text Class
	public class myText {
		public string _message;
		Color _messageColor;
		float _intervalTime;
		float _displayTime;

		public myText (string text, Color color, float interval, float display) {
			_message = text;
			_messageColor = color;
			_intervalTime = interval;
			_displayTime = display;
		}

		public string message () {
			return _message;
		}

		public Color color () {
			return _messageColor;
		}

		public float intervalTime () {
			return _intervalTime;
		}

		public float displayTime () {
			return _displayTime;
		}
	}
	#endregion Text Class

	#region Fields
	public string deafultTextToDisplay = "Test";
	public float defaultTextDelay = 1f;
	public float defaultTextInterval = 0.02f;
	public float defaultTextDisplayTime = 5f;
	public float defaultPitchVariationPercentage = 10f;
	public int defaultLetterPerSound = 3;
	public Color defaultColor = Color.white;

	int textIndex;
	string textToDisplay;
	bool disappearFirstText;
	int textCount;
	bool displayingText;

	float textDelay = 1f;
	float textInterval = 0.02f;
	float textDisplayTime = 5f;
	int textLeft = 3;
	Color textColor = new Color (0f, 0.91764706f, 1f);

	private Queue<myText> textQueue = new Queue<myText> ();
	private List<int> textLengthList = new List<int> ();

	private Semaphore textDisappearingSemaphore = new Semaphore (1, 10);

	#endregion Fields

	#region Mono Methods
	// Use this for initialization
	void Start () {
		guiText.pixelOffset = new Vector2 (- Screen.width / 2.2f, - Screen.height * 0.28f);
		guiText.text = string.Empty;
		guiText.color = textColor;
		textToDisplay = string.Empty;
	}
	
	void FixedUpdate () {
		if (textToDisplay.Length > 0) {
			// Counts down the letters left before the next sound; it is reset to
			// defaultLetterPerSound below.
			textLeft --;
			guiText.text += textToDisplay [0];
			textToDisplay = textToDisplay.Substring (1, textToDisplay.Length - 1);
		}

		if (disappearFirstText) {
			if (guiText.text.Length > 1) {
				guiText.text = guiText.text.Substring (1, guiText.text.Length - 1);
			}
			else if (guiText.text.Length <= 1) {
				guiText.text = string.Empty;
			}

			textCount ++;
			// The erase ends once the count of removed characters matches the oldest message's
			// length, so "Hello" takes five FixedUpdate steps.
			if (textCount == textLengthList[0]) {
				textLengthList.RemoveAt (0);
				disappearFirstText = false;
				textDisappearingSemaphore.Release ();
			}
		}

		if (textLeft <= 0) {
			// Random.value in 0..1 gives a pitch of 1 ± 10% here; for example, 0.25 gives (0.25 ×
			// 2) × 10 / 100 = 0.05, so the pitch is 1.05.
			audio.pitch = 1 + (0.5f - UnityEngine.Random.value) * 2 * defaultPitchVariationPercentage / 100;
			Debug.Log ("Current pitch: " + audio.pitch);
			audio.Play ();
			textLeft = defaultLetterPerSound;
		}
	}


	#endregion Mono Methods

	#region AddToList Methods

	public void addToList (string text) {
		addToList (text, defaultTextDisplayTime);
	}

	public void addToList (string text, float displayTime)
	{
		// Lengths are kept in the order messages are added, so erasing removes messages oldest
		// first.
		textLengthList.Add (text.Length);
		textToDisplay += text;
		StartCoroutine (MakeFirstTextDisappear (displayTime));
	}

	private IEnumerator MakeFirstTextDisappear (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		Debug.Log ("About to acquire Semaphore.");
		
		// WaitOne with a zero timeout does not block. If another erase holds the slot, the
		// coroutine tries again after one second.
		if (! textDisappearingSemaphore.WaitOne (0, true)) 
		{
			StartCoroutine (MakeFirstTextDisappear (1f));
		}
		else 
		{
			Debug.Log ("Erasing 1st message");
			textCount = 0;
			disappearFirstText = true;
		}
	}

	#endregion AddToList Methods
}
