// Stand-in for the ConsoliAds ad service: no ads are shown; screens are logged, and a rewarded video
// reports itself watched at once to the handler it is given.
using System;
using UnityEngine;

public class ConsoliAds {
	public static readonly ConsoliAds Instance = new ConsoliAds ();
	public string productName = "Game";
	public LevelSelectionScript levelSelectionScript;
	public RobotSelectionHandler robotSelectionHandler;

	public void LogScreen (string screenName) {
		Debug.Log ("ConsoliAds: " + screenName);
	}

	public string RateUsURL () {
		return "market://details?id=" + productName;
	}

	public void ShowRewardedVideo (Action onWatched) {
		Debug.Log ("ConsoliAds: rewarded video watched");
		onWatched ();
	}
}
