/*
 * Drives a selection screen that pages through entries 0–3, showing each entry's sprite, stat bars
 * and cost. Owned entries show Select and others show Buy, based on PlayerPrefs unlock flags.
 * Coins are kept in PlayerPrefs and deducted on a confirmed buy. An unlock-all in-app purchase
 * sets all three flags through the PurchaseSuccessful callback. On the first visit, a guided
 * sequence disables most buttons and animates Buy, Yes and Ok in turn until OkButtonClicked
 * restores the screen. Select stores the choice in GameConstants and loads the GamePlay scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelectionHandler : MonoBehaviour,IGSSInAppPurchases {

	public delegate void BackPressed();
	public static event BackPressed OnBackPressed;

	/// <summary>
	/// Index into robotSprites and the parallel detail arrays; the arrow buttons keep it within
	/// 0–3.
	/// </summary>
	private int currentRobot;
	private int totalCoins;

	public Image stamina;
	public Image health;
	public Image energy;
	public Image power;
	public Text cost;

	/// <summary>
	/// Parallel per-entry arrays indexed by currentRobot; the stat values become Image fill
	/// amounts, so each is read on a 0–1 scale.
	/// </summary>
	public float[] staminaDetails;
	public float[] healthDetails;
	public float[] energyDetails;
	public float[] powerDetails;
	public int[] costDetails;
	public Text totalCoinsText;
	public GameObject selectButton;
	public GameObject buyButton;
	public GameObject unloackAllButton;

	public GameObject rightArrow;
	public GameObject leftArrow;
	public GameObject backButton;

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;
	public GameObject watchVideoButton;

	public GameObject[] robotSprites;
	public GameObject confirmationDialogue;
	public GameObject purchaseSuccessfulDialogue;
	public GameObject notEnoughCoinsDialogue;

	public GameObject levelSelection;
	public GameObject levelSelectionCam;

	/// <summary>
	/// Set from the first-visit setup until OkButtonClicked ends the guided sequence; while true,
	/// BuyClicked and YesClicked take their tutorial paths.
	/// </summary>
	bool isShowingTutorial;
	public GameObject selectedImage;

	private string unlockAllLRobots = "com.pelderix.flying.spider.superhero.survival.unlock_all_spiders";

	/// <summary>
	/// Runs on every showing: the screen resets to entry 0 and this instance is stored on the
	/// shared Instance as robotSelectionHandler.
	/// </summary>
	void OnEnable(){
		
		ConsoliAds.Instance.robotSelectionHandler = this;
		currentRobot = 0;
		HideAllRobots ();
		SetTotalCoins ();
		ShowDetailsofGun (currentRobot);
		SwitchButtons (currentRobot);

		HideUnlockAllButton ();

		ManageArrowButtons ();

		// First visit only. The flag is saved before the tutorial starts, so leaving mid-tutorial
		// won't repeat it. Buy is forced visible and animated, even though entry 0 would normally
		// show Select.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.RobotSelectionFirstTime, 0) == 0) {
			PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
			isShowingTutorial = true;
			SetButtonInteractAbles (false);
			selectedImage.SetActive (false);
			selectButton.SetActive (false);
			selectedImage.SetActive (false);
			buyButton.SetActive (true);
			buyButton.GetComponent<Animation> ().Play ();

		}


	}

	void SetButtonInteractAbles(bool val){
		selectButton.GetComponent<Button> ().interactable = val;
		backButton.GetComponent<Button> ().interactable = val;
		unloackAllButton.GetComponent<Button> ().interactable = val;
		rightArrow.GetComponent<Button> ().interactable = val;
		leftArrow.GetComponent<Button> ().interactable = val;
		noButton.GetComponent<Button> ().interactable = val;
		watchVideoButton.GetComponent<Button> ().interactable = val;
	}
		
	/// <summary>
	/// Activates the sprite for index without hiding the others, so callers run HideAllRobots
	/// first.
	/// </summary>
	void ShowDetailsofGun(int index){
		robotSprites [index].SetActive (true);
		stamina.fillAmount = staminaDetails [index];
		health.fillAmount = healthDetails[index];
		energy.fillAmount = energyDetails[index];
		power.fillAmount = powerDetails[index];
		cost.text = costDetails [index] + "";
	}

	void SetTotalCoins(){
		totalCoins = PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0);
		totalCoinsText.text = ""+totalCoins;

	}

	void SwitchButtons(int index){
		// Entry 0 always counts as owned; entries 1–3 count as owned only when their PlayerPrefs
		// flag is 1.
		if ((index == 0) || (index == 1 && PlayerPrefs.GetInt (MyPlayerPrefs.robot1, 0) == 1) || (index == 2 && PlayerPrefs.GetInt (MyPlayerPrefs.robot2, 0) == 1) || ((index == 3 && PlayerPrefs.GetInt (MyPlayerPrefs.robot3, 0) == 1))) {
			selectButton.SetActive (true);
			selectedImage.SetActive (true);
			buyButton.SetActive (false);
		} else {
			selectButton.SetActive (false);
			selectedImage.SetActive (false);
			buyButton.SetActive (true);
		}
	}

	public void SelectClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		SoundManager.instance.SetSelectionScreenMusic (false);
		GameConstants.currentRobot = currentRobot;
		GameConstants.PlayLevel = true;
		Application.LoadLevel ("GamePlay");
	}

	/// <summary>
	/// Clears both level flags in GameConstants, then brings back level selection and its camera
	/// before deactivating this screen.
	/// </summary>
	public void BackClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		GameConstants.isWatchVideoLevel = false;
		GameConstants.PlayLevel = false;
		levelSelection.SetActive (true);
		levelSelectionCam.SetActive (true);

		gameObject.SetActive (false);

	}
	/// <summary>
	/// This only hides the button; nothing here shows it again.
	/// </summary>
	void HideUnlockAllButton(){
		if (PlayerPrefs.GetInt (MyPlayerPrefs.robot1, 0) == 1 &&
		     PlayerPrefs.GetInt (MyPlayerPrefs.robot2, 0) == 1 &&
		     PlayerPrefs.GetInt (MyPlayerPrefs.robot3, 0) == 1) {
			unloackAllButton.SetActive (false);
		}
	}

	public void unlockAllButtonClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		string productId = unlockAllLRobots;
		Debug.Log ("Going to Purchase "+ productId);
		// The result arrives later through PurchaseSuccessful or PurchaseCanceled on this object,
		// passed in as the IGSSInAppPurchases receiver.
		PELDERIXInAppPurchases.PurchaseItem (productId, this);
	}

	public void PurchaseSuccessful(string id){
		// Any other product id is ignored; on a match, the three flags are set and the buttons are
		// refreshed for the entry on show.
		if (id.Equals (unlockAllLRobots)) {
			PlayerPrefs.SetInt (MyPlayerPrefs.robot1, 1);
			PlayerPrefs.SetInt (MyPlayerPrefs.robot2, 1);
			PlayerPrefs.SetInt (MyPlayerPrefs.robot3, 1);
			HideUnlockAllButton ();
			SwitchButtons (currentRobot);
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Unlock All spiders Purchased");
			Debug.Log ("Unlock All spiders Purchased");
		}
	}

	public void PurchaseCanceled(string id){
		
	}
		
	public void watchVideoToGetCoins(){
		SoundManager.instance.PlayButtonClickSound ();
		// Only raises GameConstants.addCoins and requests a rewarded video; no coins are added
		// here.
		GameConstants.addCoins = true;
		ConsoliPELDERIXUtills.showRewardedVideo ();


	}

	public void AddCoinsForWatchVideo(){
		Debug.Log ("Adding Coins");
		// Adds 100 to the stored total on each call and refreshes the label; for example, 250
		// becomes 350.
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) + 100);
		SetTotalCoins ();

	}

	/// <summary>
	/// The right arrow shows for 0–2 and the left for 1–3, so from entry 3 only left remains and
	/// from entry 0 only right.
	/// </summary>
	void ManageArrowButtons(){
		rightArrow.SetActive(false);
		leftArrow.SetActive (false);
		if (currentRobot == 0 || currentRobot == 1 || currentRobot == 2) {
			rightArrow.SetActive(true);
		}

		if (currentRobot == 1 || currentRobot == 2 || currentRobot == 3) {
			leftArrow.SetActive(true);
		}
	}

	/// <summary>
	/// Relies on ManageArrowButtons having hidden any arrow that would leave 0–3. It then rebuilds
	/// the sprite, details, buttons and arrows for the new index.
	/// </summary>
	public void ArrowClicked(bool isLeft){
		SoundManager.instance.PlayButtonClickSound ();
		if (isLeft) {
			currentRobot--;
		} else {
			currentRobot++;
		}

		HideAllRobots();
		ShowDetailsofGun (currentRobot);
		SwitchButtons (currentRobot);
		ManageArrowButtons();
	}

	void HideAllRobots(){
		for (int i = 0; i < robotSprites.Length; i++) {
			robotSprites [i].SetActive (false);
		}
	}

	public void BuyClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		confirmationDialogue.SetActive (true);
		// In the tutorial, the pulse moves from Buy to Yes, and Buy's scale is set back to 0.8
		// after its animation stops.
		if (isShowingTutorial) {
			buyButton.GetComponent<Animation> ().Stop ();
			buyButton.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			yesButton.GetComponent<Animation> ().Play();
		}
	}

	public void YesClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		confirmationDialogue.SetActive (false);
		// The tutorial path shows success without checking or deducting coins or setting any
		// unlock flag, then moves the pulse to Ok.
		if (isShowingTutorial) {
			SetTotalCoins ();
			SwitchButtons (currentRobot);
			HideUnlockAllButton ();
			purchaseSuccessfulDialogue.SetActive (true);
			yesButton.GetComponent<Animation> ().Stop ();
			yesButton.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			okButton.GetComponent<Animation> ().Play();

		} else if (PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) >= costDetails [currentRobot]) {
			if (currentRobot == 1) {
				PlayerPrefs.SetInt (MyPlayerPrefs.robot1, 1);
			} else if (currentRobot == 2) {
				PlayerPrefs.SetInt (MyPlayerPrefs.robot2, 1);
			} else if (currentRobot == 3) {
				PlayerPrefs.SetInt (MyPlayerPrefs.robot3, 1);
			}
			PlayerPrefs.SetInt (MyPlayerPrefs.coins, PlayerPrefs.GetInt (MyPlayerPrefs.coins, 0) - costDetails [currentRobot]);
			SetTotalCoins ();
			SwitchButtons (currentRobot);
			HideUnlockAllButton ();
			purchaseSuccessfulDialogue.SetActive (true);
		} else {
			notEnoughCoinsDialogue.SetActive (true);
		}
	}

	public void NoClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		confirmationDialogue.SetActive (false);
	}

	/// <summary>
	/// Closes whichever dialogue the flag names. When this ends the tutorial, buttons are
	/// re-enabled and the whole screen is rebuilt for the current entry.
	/// </summary>
	public void OkButtonClicked(bool isNotEnoughCoinsDialogue){
		SoundManager.instance.PlayButtonClickSound ();
		if (isNotEnoughCoinsDialogue) {
			notEnoughCoinsDialogue.SetActive (false);
		} else {
			purchaseSuccessfulDialogue.SetActive (false);

		}
		if (isShowingTutorial) {
			SetButtonInteractAbles (true);
			isShowingTutorial = false;
			okButton.GetComponent<Animation> ().Stop ();
			okButton.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			HideAllRobots ();
			SetTotalCoins ();
			ShowDetailsofGun (currentRobot);
			SwitchButtons (currentRobot);
			HideUnlockAllButton ();
			ManageArrowButtons ();
		}

	}
}
