/*
 * Logs play sessions to the same Metrics.txt under the data path. It survives scene loads and
 * opens an append writer in Start. It finds the three checkpoints and the player by name in Setup
 * and repeats Setup when level index 1 is loaded while loaded is false. On quit it writes the
 * elapsed play time as a headed block and closes the writer.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

//Class works as a logger
public class MetricManager : MonoBehaviour {

	private string savePath;
	private StreamWriter sw;
	private string playTime;
	private GameObject cpNorth;
	private GameObject cpWest;
	private GameObject cpSouth;
	private GameObject player;
	private string reachedNorth;
	private string reachedWest;
	private string reachedSouth;
	private List<string> gameLogs;
	private int death;
	
	
	private bool deathRecorded = false;
	private bool northRecorded = false;
	private bool westRecorded = false;
	private bool southRecorded = false;
	public bool loaded = false;
	
	void Awake() {
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start () {
		savePath = Application.dataPath + "/Metrics.txt";
		if(!File.Exists(savePath)) {
			File.Create(savePath).Close();
		}

		sw = File.AppendText(savePath);
		gameLogs = new List<string>();
		death = 0;
		loaded = true;
		Setup();
	}
	
	public void Setup() {
		cpNorth = GameObject.Find("CheckPointNorth");
		cpWest = GameObject.Find("CheckPointWest");
		cpSouth = GameObject.Find("CheckPointSouth");
		player = GameObject.Find("Player");
		deathRecorded = false;
		northRecorded = false;
		westRecorded = false;
		southRecorded = false;
	}
	
	void Update() {
		// Start sets loaded to true, so this branch runs only after something clears loaded.
		if(Application.loadedLevel == 1 && !loaded) {
			Setup();
			loaded = true;
		}
	}
	
	void OnApplicationQuit()
	{
		// Time.time is raw float seconds since startup, with no minute formatting.
		gameLogs.Add("\nPlay Time: " + Time.time);
		Log(gameLogs, sw);
		sw.Flush();
		sw.Close();
	}

	static void Log(List<string> logs, TextWriter w)
	{
		w.Write("\r\nNew Log Entry : \n");

		w.Write("\n");

		foreach (String logItem in logs) {
			w.WriteLine(logItem);
		}
		w.WriteLine("-------------------------------");
	}
}
