using UnityEngine;

/// <summary>
/// Calls into the ad service for the scripts: rewarded videos and remove-ads.
/// </summary>
public class ConsoliPELDERIXUtills {

	public static void showRewardedVideo () {
		ConsoliAds.Instance.ShowRewardedVideo (onRewardedVideoWatched);
	}

	/// <summary>
	/// A video asked for by watchVideoToGetCoins (addCoins set) pays coins; any other plays the level
	/// chosen in watchVideoToPlay.
	/// </summary>
	static void onRewardedVideoWatched () {
		if (GameConstants.addCoins) {
			GameConstants.addCoins = false;
			ConsoliAds.Instance.robotSelectionHandler.AddCoinsForWatchVideo ();
		} else {
			ConsoliAds.Instance.levelSelectionScript.startWatchVideoLevel ();
		}
	}

	public static void removeAds () {
		PlayerPrefs.SetInt (MyPlayerPrefs.removeAds, 1);
	}
}
