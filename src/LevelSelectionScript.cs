/*
 * Drives the level-selection menu. Each card's lock overlays are shown or hidden from the saved
 * unlocked-level count. Three things move the player on: tapping a playable card, finishing the
 * rewarded-video path, or buying the unlock-all item. The first two pass the chosen level through
 * levelNo into GameConstants, then switch to the robot selection screen and deactivate this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases {

	public Transform levelCards;
	public GameObject unlockAllButton;
	/// <summary>
	/// Holds the level from the last card tap or video request. startWatchVideoLevel reads it
	/// later, so watchVideoToPlay must run before it.
	/// </summary>
	private int levelNo;

	// REFERENCES SET IN EDITOR
	public GameObject levelSelectionCam;
	public GameObject robotSelection;

	private string unlockAllLevels = "com.pelderix.flying.spider.superhero.survival.unlock_all_levels";

	void OnEnable () {
		// Stores this instance on the ad singleton each time the menu becomes active.
		ConsoliAds.Instance.levelSelectionScript = this;
	}

	void Awake () {
		unlockLevels ();


		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked) == GameConstants.TotalLevels) {
			unlockAllButton.SetActive (false);
		}
	}

	void unlockLevels () {
		for (int i = 0; i < levelCards.childCount; i++) {
			// Children 0 and 1 of each card are the overlays. Card index i shows open when i is at
			// most the saved count, so a saved count of 2 opens cards 0, 1 and 2.
			if (i <= PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked)) {
				levelCards.GetChild(i).GetChild (0).gameObject.SetActive (false);
				levelCards.GetChild(i).GetChild (1).gameObject.SetActive (false);
			}
			else {
				levelCards.GetChild(i).GetChild (0).gameObject.SetActive (true);
				levelCards.GetChild(i).GetChild (1).gameObject.SetActive (true);
			}
		}
	}

	public void backButtonPressed () {
		SoundManager.instance.PlayButtonClickSound ();
		Application.LoadLevel ("GamePlay");
	}

	public void watchVideoToPlay (int value) {
		SoundManager.instance.PlayButtonClickSound ();
		levelNo = value;
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}

	public void startWatchVideoLevel () {
		GameConstants.isWatchVideoLevel = true;
		GameConstants.currentLevel = levelNo;
		GameConstants.PlayLevel = true;

		robotSelection.SetActive (true);
		levelSelectionCam.SetActive (false);
		this.gameObject.SetActive (false);
	}

	public void unloackAllButtonClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		string itemId = unlockAllLevels;
		Debug.Log ("Going to Purchase " + itemId);
		PELDERIXInAppPurchases.PurchaseItem (itemId, this);
	}

	public void PurchaseSuccessful (string id) {
		if (id.Equals (unlockAllLevels)) {
			// Saving TotalLevels makes every later count check pass and hides the button on future
			// loads too. The unlockLevels call refreshes the cards now rather than on the next
			// Awake.
			PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels);
			unlockAllButton.SetActive (false);
			unlockLevels ();

			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");

			Debug.Log ("Unlock All Levels Purchased");
		}
	}

	public void PurchaseCanceled (string id) {

	}

	public void LockClicked () {
		SoundManager.instance.PlayButtonClickSound ();
	}

	public void LevelCardClicked (int levelNumber) {
		levelNo = levelNumber;
		SoundManager.instance.PlayButtonClickSound ();
		// The tapped level plays only if its number does not exceed the saved count; otherwise the
		// tap just plays the click sound.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked) >= levelNo) {
			GameConstants.currentLevel = levelNo;
			GameConstants.PlayLevel = true;

			robotSelection.SetActive (true);
			levelSelectionCam.SetActive (false);
			this.gameObject.SetActive (false);

			GameConstants.isWatchVideoLevel = false;
		}
	}
}
