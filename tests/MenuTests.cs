/*
 * Exercises the menus: the daily reward timer kept in PlayerPrefs, level and robot selection,
 * in-app purchases, and the store, settings and rate-us dialogs. Tests either load the GamePlay
 * scene and reach its scripts through the levelSelection, robotSelection and levelHandler
 * accessors, or build a lone script with Script<T>. A paid purchase is simulated with
 * Billing.MarkPaid, passing the SKU read from the script's own private field, and several tests
 * click first without it to show nothing changes. Results are read from PlayerPrefs, GameConstants
 * and which objects are active.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GamePlayScene;

public class MenuTests : Fixture {
	/// <summary>An SKU as the script holds it, so the tests never write one out.</summary>
	static string Sku (object script, string field) {
		// A field with this name must exist on the script, or GetField returns null and the call
		// throws.
		return (string)script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (script);
	}

	[Fact]
	public void DailyRewardOnFirstRunIsClaimedForFiftyCoins () {
		int offered = 0;
		DataMaster.ClaimReward count = () => offered++;
		DataMaster.OnClaimReward += count;
		Engine.LoadScene ("GamePlay");
		// With cleared prefs the reward is offered once, after 0.9 s but by 1.1 s.
		Engine.Run (0.9f);
		Assert.Equal (0, offered);
		Engine.Run (0.2f);
		DataMaster.OnClaimReward -= count;
		Assert.Equal (1, offered);
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 10);
		DailyAwardHandler dialog = Script<DailyAwardHandler> ();
		dialog.ClaimAwardClicked ();
		// Claiming adds 50 to the stored coins: 10 becomes 60.
		Assert.Equal (60, PlayerPrefs.GetInt (MyPlayerPrefs.coins));
		Assert.False (On (dialog.gameObject));
	}

	[Theory]
	[InlineData (20, 5, true)]
	[InlineData (18, 5, false)]
	public void DailyRewardCountsStoredHoursPlusTheGapAndResetsAt24 (int stored, int gap, bool rewarded) {
		int offered = 0;
		DataMaster.ClaimReward count = () => offered++;
		DataMaster.OnClaimReward += count;
		// With this pref at 1 the test leaves the path that the cleared-prefs test covers.
		PlayerPrefs.SetInt (MyPlayerPrefs.playingForTheFirstTime, 1);
		// The last save time is held as DateTime.ToBinary text, set gap hours in the past.
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddHours (-gap).ToBinary ().ToString ());
		PlayerPrefs.SetString ("differnce", TimeSpan.FromHours (stored).ToString ());
		// The second load leaves both the offer count and the hours unchanged, so the gap is
		// counted only once per session.
		for (int load = 0; load < 2; load++) {
			Engine.LoadScene ("GamePlay");
			Engine.Run (1.1f);
			Assert.Equal (rewarded ? 1 : 0, offered);
			// Rounded to two places because real seconds pass while the test runs.
			Assert.Equal (rewarded ? 0 : stored + gap, Math.Round (GameConstants.difference.TotalHours, 2));
		}
		DataMaster.OnClaimReward -= count;
		// Quitting writes the hours back and stamps the save time with the current time, checked
		// to within 5 s.
		Engine.Quit ();
		Assert.Equal (rewarded ? 0 : stored + gap, Math.Round (TimeSpan.Parse (PlayerPrefs.GetString ("differnce")).TotalHours, 2));
		Assert.True ((DateTime.Now - DateTime.FromBinary (long.Parse (PlayerPrefs.GetString ("sysString")))).TotalSeconds < 5);
	}

	[Fact]
	public void LevelCardsOpenUpToLevelsUnlockedAndAnOpenCardGoesToRobotSelection () {
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, 2);
		Engine.LoadScene ("GamePlay");
		LevelSelectionScript levels = levelSelection;
		// With 2 levels unlocked, cards 0 to 2 have their first child hidden and cards 3 to 12
		// show it.
		Assert.All (Enumerable.Range (0, 13), i => Assert.Equal (i > 2, On (levels.levelCards.GetChild (i).GetChild (0).gameObject)));
		Assert.True (On (levels.unlockAllButton));
		// A locked card changes nothing; an open one sets the level and PlayLevel and hands over
		// to robot selection.
		levels.LevelCardClicked (3);
		Assert.Equal (0, GameConstants.currentLevel);
		Assert.False (On (robotSelection.gameObject));
		levels.LevelCardClicked (2);
		Assert.Equal (2, GameConstants.currentLevel);
		Assert.True (GameConstants.PlayLevel);
		Assert.True (On (robotSelection.gameObject));
		Assert.False (On (levels.gameObject) || On (levels.levelSelectionCam));
		levels.backButtonPressed ();
		// Back reloads GamePlay after a tick; the old script reference then compares equal to
		// null.
		Engine.Run (0.01f);
		Assert.Equal ("GamePlay", Engine.scene);
		Assert.True (levels == null);
	}

	[Fact]
	public void WatchingAVideoPlaysTheChosenLevel () {
		Engine.LoadScene ("GamePlay");
		// A video click opens its level without checking how many are unlocked.
		levelSelection.watchVideoToPlay (7);
		Assert.True (GameConstants.isWatchVideoLevel && GameConstants.PlayLevel);
		Assert.Equal (7, GameConstants.currentLevel);
		Assert.True (On (robotSelection.gameObject));
	}

	[Fact]
	public void UnlockAllLevelsNeedsAPaidPurchase () {
		Engine.LoadScene ("GamePlay");
		// Unpaid, nothing is unlocked and card 1 keeps its first child shown.
		levelSelection.unloackAllButtonClicked ();
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		Assert.True (On (levelSelection.levelCards.GetChild (1).GetChild (0).gameObject));
		Billing.MarkPaid (Sku (levelSelection, "unlockAllLevels"));
		levelSelection.unloackAllButtonClicked ();
		Assert.Equal (12, PlayerPrefs.GetInt (MyPlayerPrefs.LevelsUnlocked));
		Assert.False (On (levelSelection.levelCards.GetChild (12).GetChild (1).gameObject));
		Assert.False (On (levelSelection.unlockAllButton));
		// After a reload the unlock-all button stays hidden, so the unlock is read back from
		// prefs.
		Engine.LoadScene ("GamePlay");
		Assert.False (On (levelSelection.unlockAllButton));
	}

	/// <summary>
	/// Level 0's card is open even with no levels unlocked, so clicking it always reaches robot
	/// selection.
	/// </summary>
	static RobotSelectionHandler OpenRobots (int coins, bool tutorialSeen = true) {
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, coins);
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, tutorialSeen ? 1 : 0);
		Engine.LoadScene ("GamePlay");
		levelSelection.LevelCardClicked (0);
		return robotSelection;
	}

	[Fact]
	public void RobotSelectionShowsEachRobotWithinItsArrowsAndSelectLoadsTheLevel () {
		// Only robot 3 is owned; robot 0 is shown first with cost 0 and stamina 0.4.
		PlayerPrefs.SetInt (MyPlayerPrefs.robot3, 1);
		RobotSelectionHandler robots = OpenRobots (0);
		Assert.Equal (new [] { true, false, false, false }, robots.robotSprites.Select (On));
		Assert.Equal ("0", robots.cost.text);
		Assert.Equal (0.4f, robots.stamina.fillAmount);
		Assert.False (On (robots.leftArrow));
		Assert.True (On (robots.rightArrow) && On (robots.selectButton));
		// ArrowClicked(false) moves right; three steps reach robot 3, where the right arrow hides
		// and select shows because it is owned.
		for (int i = 0; i < 3; i++) robots.ArrowClicked (false);
		Assert.Equal ("2000", robots.cost.text);
		Assert.Equal (1f, robots.power.fillAmount);
		Assert.False (On (robots.rightArrow));
		Assert.True (On (robots.leftArrow) && On (robots.robotSprites [3]) && On (robots.selectButton));
		// Robot 2 is not owned, so buy replaces select.
		robots.ArrowClicked (true);
		Assert.False (On (robots.selectButton));
		Assert.True (On (robots.buyButton));
		robots.ArrowClicked (false);
		robots.SelectClicked ();
		Engine.Run (0.01f);
		Assert.Equal (3, GameConstants.currentRobot);
		// After a tick the level has loaded with robot 3 and the selection script is destroyed.
		Assert.True (levelHandler != null && robots == null);
	}

	[Fact]
	public void RobotSelectionBackReturnsToLevelSelection () {
		RobotSelectionHandler robots = OpenRobots (0);
		GameConstants.isWatchVideoLevel = true;
		robots.BackClicked ();
		// Back clears PlayLevel and the video flag and returns to level selection and its camera.
		Assert.False (GameConstants.PlayLevel || GameConstants.isWatchVideoLevel || On (robots.gameObject));
		Assert.True (On (levelSelection.gameObject) && On (levelSelection.levelSelectionCam));
	}

	[Fact]
	public void BuyingARobotSpendsItsCostOnlyWhenTheCoinsSuffice () {
		RobotSelectionHandler robots = OpenRobots (1200);
		robots.ArrowClicked (false);
		robots.BuyClicked ();
		Assert.True (On (robots.confirmationDialogue));
		robots.YesClicked ();
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.robot1));
		// 1200 coins minus robot 1's cost leaves 700, so robot 1 costs 500.
		Assert.Equal ("700", robots.totalCoinsText.text);
		Assert.True (On (robots.purchaseSuccessfulDialogue) && On (robots.selectButton));
		Assert.False (On (robots.confirmationDialogue));
		robots.OkButtonClicked (false);
		robots.ArrowClicked (false);
		robots.BuyClicked ();
		robots.YesClicked ();
		// Robot 2 costs more than the 700 left: the shortage dialog opens and neither coins nor
		// ownership change.
		Assert.True (On (robots.notEnoughCoinsDialogue));
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.robot2));
		Assert.Equal (700, PlayerPrefs.GetInt (MyPlayerPrefs.coins));
		// The test passes false after a purchase and true after the shortage dialog.
		robots.OkButtonClicked (true);
		robots.BuyClicked ();
		robots.NoClicked ();
		Assert.False (On (robots.notEnoughCoinsDialogue) || On (robots.confirmationDialogue));
	}

	[Fact]
	public void FirstOpeningTutorialWalksBuyYesOkWithoutSpending () {
		RobotSelectionHandler robots = OpenRobots (100, false);
		// On the first opening, back is disabled and select hidden until the walk-through ends.
		Assert.False (robots.backButton.GetComponent<Button> ().interactable || On (robots.selectButton));
		Assert.True (robots.buyButton.GetComponent<Animation> ().IsPlaying (""));
		robots.BuyClicked ();
		Assert.True (robots.yesButton.GetComponent<Animation> ().IsPlaying (""));
		robots.YesClicked ();
		Assert.True (On (robots.purchaseSuccessfulDialogue));
		// The walk-through purchase shows success but the 100 coins are not spent.
		Assert.Equal (100, PlayerPrefs.GetInt (MyPlayerPrefs.coins));
		robots.OkButtonClicked (false);
		Assert.True (robots.backButton.GetComponent<Button> ().interactable && On (robots.selectButton));
		// OK re-enables back and select and marks the walk-through as seen.
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.RobotSelectionFirstTime));
	}

	[Fact]
	public void UnlockAllRobotsNeedsAPaidPurchase () {
		RobotSelectionHandler robots = OpenRobots (0);
		// Unpaid, robot 1 stays locked.
		robots.unlockAllButtonClicked ();
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.robot1));
		Billing.MarkPaid (Sku (robots, "unlockAllLRobots"));
		robots.unlockAllButtonClicked ();
		// Paid, robots 1 to 3 are all marked owned and the button is hidden.
		Assert.Equal (new [] { 1, 1, 1 }, new [] { MyPlayerPrefs.robot1, MyPlayerPrefs.robot2, MyPlayerPrefs.robot3 }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.False (On (robots.unloackAllButton));
	}

	[Fact]
	public void WatchingAVideoForCoinsAddsOneHundred () {
		RobotSelectionHandler robots = OpenRobots (250);
		robots.watchVideoToGetCoins ();
		// 250 + 100 = 350, and both video flags are left cleared.
		Assert.Equal ("350", robots.totalCoinsText.text);
		Assert.False (GameConstants.addCoins || GameConstants.isWatchVideoLevel);
	}

	[Fact]
	public void StorePurchasesSetTheirPrefAndHideTheirButton () {
		Sound ();
		StoreHandler store = Script<StoreHandler> ();
		// Unpaid, the double_time pref stays 0 and its button stays shown.
		store.InAppClicked ("double_time");
		Assert.Equal (0, PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime));
		foreach (string item in new [] { "remove_ads", "double_stamina", "double_health" }) {
			// Each SKU is the store's prefix followed by the item name.
			Billing.MarkPaid (Sku (store, "prefix") + item);
			store.InAppClicked (item);
		}
		Assert.Equal (new [] { 1, 0, 1, 1 }, new [] { MyPlayerPrefs.removeAds, MyPlayerPrefs.doubleTime, MyPlayerPrefs.doubleStamina, MyPlayerPrefs.doubleHealth }.Select (k => PlayerPrefs.GetInt (k)));
		GameObject[] buttons = { store.removeAdsButton, store.doubleTimeButton, store.doubleStaminaButton, store.doubleHealthButton };
		Assert.Equal (new [] { false, true, false, false }, buttons.Select (On));
		store.gameObject.SetActive (false);
		// Forcing every button on, then reactivating the store, hides the bought ones again, so
		// the store rechecks its prefs when enabled.
		foreach (GameObject b in buttons) b.SetActive (true);
		store.gameObject.SetActive (true);
		Assert.Equal (new [] { false, true, false, false }, buttons.Select (On));
		store.BackButtonClicked ();
		Assert.True (store.GetComponent<Animation> ().IsPlaying ("CloseDialogue"));
		store.HideDialogue ();
		Assert.False (On (store.gameObject));
	}

	[Fact]
	public void SettingsSlidersStoreVolumesAndRateUsOpensTheStorePage () {
		PlayerPrefs.SetFloat (MyPlayerPrefs.musicValue, 0.3f);
		SoundManager sound = Sound ();
		settings dialog = Script<settings> ();
		Engine.Run (0.01f);
		// The music slider shows the stored 0.3 and the sound slider its 0.8 default after one
		// tick.
		Assert.Equal (new [] { 0.3f, 0.8f }, new [] { dialog.musicSlider.value, dialog.soundSlider.value });
		dialog.musicSlider.value = 0.9f;
		dialog.MusicSliderValueChanged ();
		dialog.soundSlider.value = 0.1f;
		dialog.SoundSliderValueChanged ();
		// The music slider drives the main-menu music volume and both sliders persist their
		// values.
		Assert.Equal (0.9f, sound.mm.volume);
		Assert.Equal (new [] { 0.9f, 0.1f }, new [] { PlayerPrefs.GetFloat (MyPlayerPrefs.musicValue), PlayerPrefs.GetFloat (MyPlayerPrefs.fxValue) });
		dialog.RateUsClicked ();
		// Rate Us stores RateUs as 1 and opens the ad library's rating page.
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.Equal (ConsoliAds.Instance.RateUsURL (), Application.lastOpenedURL);
		dialog.RemoveAdsClicked ();
		Assert.True (On (dialog.removeAdsButton));
		Billing.MarkPaid (Sku (dialog, "removeAds"));
		dialog.RemoveAdsClicked ();
		Assert.Equal (1, PlayerPrefs.GetInt (MyPlayerPrefs.removeAds));
		Assert.False (On (dialog.removeAdsButton));
		// A newly built settings dialog also hides the button, read from the stored pref.
		Assert.False (On (Script<settings> ().removeAdsButton));
	}

	[Fact]
	public void RateUsDialogStoresRateUsExceptForNotNow () {
		Sound ();
		RateUsHandler dialog = Script<RateUsHandler> ();
		dialog.NotNowClicked ();
		// Not Now stores nothing, so the -1 default comes back, and the dialog plays its close
		// animation.
		Assert.Equal (-1, PlayerPrefs.GetInt ("RateUs", -1));
		Assert.True (dialog.GetComponent<Animation> ().IsPlaying ("CloseDialogue"));
		dialog.NeverClicked ();
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		// Never stores RateUs as 1 but opens no page.
		Assert.Null (Application.lastOpenedURL);
		dialog.RateUsClicked ();
		Assert.Equal (ConsoliAds.Instance.RateUsURL (), Application.lastOpenedURL);
		dialog.HideDialogue ();
		Assert.False (On (dialog.gameObject));
	}
}
