/*
 * Keeps the Kongregate connection state in static fields that every scene can read. It asks the
 * hosting page to start the API, and it forwards statistics only after the page has called back.
 */
using UnityEngine;
using System;

public class Kongregate : MonoBehaviour {
	public static bool kongregateIsConnected = false;
	public static string username = "Guest";
	public static string gameAuthToken = string.Empty;
	public static int userId = 0;

	void Start () {
		Load ();
		// Keeps this object alive across scene loads, since the page's callback is aimed at this
		// object's name.
		DontDestroyOnLoad(this);
	}

	// called when the Kongregate API has loaded.
	public void OnKongregateAPILoaded(string userInfoString)
	{
		kongregateIsConnected = true;
		// The callback string is split on '|' into id, name and token, so "42|guest|xyz" gives
		// userId 42.
		var userInfoParams = userInfoString.Split("|"[0]);
		userId = Convert.ToInt32(userInfoParams[0]);
		username = userInfoParams[1];
		gameAuthToken = userInfoParams[2];
	}

	public void Submit(string statisticName, int value) {
		if (kongregateIsConnected) {
			Application.ExternalCall("kongregate.stats.submit", statisticName, value);
		} else {
			Debug.LogWarning ("Trying to submit statistic, but Kongregate is not connected.");
		}
	}

	public void SubmitBestTime(string levelName, float endtime) {
		// The time is multiplied by 1000 and truncated, so 12.3456 is submitted as 12345.
		Submit (levelName + "BestTime", (int)(endtime * 1000));
	}

	public void SubmitBestChallengeTime(string levelName, float endtime) {
		Submit (levelName + "BestChallengeTime", (int)(endtime * 1000));
	}

	public void Load()
	{
		if (!kongregateIsConnected) {
			Application.ExternalEval (
				"if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('" +  gameObject.name + "', 'OnKongregateAPILoaded');}" +
				";"
				);
		}
	}
}
