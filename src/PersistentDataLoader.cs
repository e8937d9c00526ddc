/*
 * Saves and loads the finished level, a record value and stored points through Unity PlayerPrefs,
 * each under its own fixed key. Every getter reads PlayerPrefs again on each call.
 */
using UnityEngine;
using System.Collections;

public class PersistentDataLoader {
	private ArrayList[] levelLists;
	private bool hasStoredData = false;
	private string POINTS_KEY = "AIC_POINTS_KEY";
	private string RECORD_KEY = "AIC_RECORD_KEY";
	private string LEVEL_KEY = "AIC_LEVEL_KEY";
	private char[] separator = {'|'};

	public int getFinishedLevel () {
		// Returns 0 when no level has been stored.
		return PlayerPrefs.GetInt (LEVEL_KEY,0);
	}

	public void setFinishedLevel (int lid) {
		PlayerPrefs.SetInt(LEVEL_KEY, lid);
	}

	public int getRecord () {
		// Returns -1 until a record has been saved.
		return PlayerPrefs.GetInt(RECORD_KEY,-1);
	}

	public void setRecord(int lid, int val){
		PlayerPrefs.SetInt (RECORD_KEY, val);
	}

	public int getStoredPoints(){
		int points = PlayerPrefs.GetInt (POINTS_KEY, 0);
		// A missing key yields 0, which also sets the flag.
		if (points != -1)
						hasStoredData = true;
		return points;
	}

	public void storePoints(int points){
		PlayerPrefs.SetInt(POINTS_KEY, points);
	}
}
