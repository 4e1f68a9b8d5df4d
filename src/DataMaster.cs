/*
 * Tracks time toward a 24-hour daily reward and raises a static event to show the award. On a
 * run's first load, Awake adds the time since the last quit to the stored total. OnApplicationQuit
 * adds the session's play time and saves both the quit time and the total to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class DataMaster : MonoBehaviour {

	public delegate void ClaimReward();
	public static event ClaimReward OnClaimReward;

	DateTime currentDate;
	DateTime oldDate;

	void Awake () {
		if (PlayerPrefs.GetInt(MyPlayerPrefs.playingForTheFirstTime, 0) == 0) {
			PlayerPrefs.SetInt(MyPlayerPrefs.playingForTheFirstTime,1);
			StartCoroutine(ShowDailyAward());
		}

		// The static flag marks a run's first load: the session start, the stored total and the gap
		// since the last quit are counted once per run, so later scene loads keep them.
		if(GameConstants.adjustTimer)
			return;
		GameConstants.adjustTimer = true;
		GameConstants.gameStartTime = DateTime.Now.ToBinary();

		currentDate = System.DateTime.Now;
		// With no stored quit time or total, both defaults come from now, so the gap and the total
		// start near zero.
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString", System.DateTime.Now.ToBinary().ToString()));
		oldDate = DateTime.FromBinary(temp);
		
		TimeSpan difference = currentDate.Subtract(oldDate);
		TimeSpan oldD = TimeSpan.Parse(PlayerPrefs.GetString("differnce", difference.ToString()));
		GameConstants.difference = oldD;
		GameConstants.difference += difference;

		Debug.Log("Difference: " + GameConstants.difference);

		// Example: a stored total of 20h plus 5h since quitting gives 25h, so the total resets to
		// zero and the award is shown.
		if (GameConstants.difference.TotalHours >= 24) {
			Debug.Log("Claim Reward");

			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " Daily Reward Claimed ");

			GameConstants.difference -=GameConstants.difference;
			StartCoroutine(ShowDailyAward());
		}
	}

	void OnApplicationQuit() {
		currentDate = System.DateTime.Now;

		oldDate = DateTime.FromBinary(GameConstants.gameStartTime);
		
		TimeSpan difference = currentDate.Subtract(oldDate);
		GameConstants.difference += difference;

		Debug.Log(GameConstants.difference);

		PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
		PlayerPrefs.SetString ("differnce", GameConstants.difference.ToString ());
	}
	
	IEnumerator ShowDailyAward(){
		// The event fires one second later; if nothing is subscribed, no award is shown.
		yield return new WaitForSeconds (1);
		if (OnClaimReward != null)
			OnClaimReward ();
	}
}
