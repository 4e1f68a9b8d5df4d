/*
 * Backs a settings dialog. The sliders start from the sound manager's music and sound values and
 * write changes back to it. Rate Us saves a flag and opens the rating URL. A remove-ads purchase
 * started here calls back into this object, which hides the button and applies the removal on
 * success.
 */
using UnityEngine;
using UnityEngine.UI;

public class settings : MonoBehaviour ,IGSSInAppPurchases {

	public Slider musicSlider;
	public Slider soundSlider;

	public GameObject removeAdsButton;
	private string removeAds = "com.pelderix.flying.spider.superhero.survival.remove_ads";

	private void Awake () {
		// Hides the button up front when a stored 1 shows that remove-ads is already owned; the
		// missing key defaults to 0.
		if (PlayerPrefs.GetInt (MyPlayerPrefs.removeAds, 0) == 1) {
			removeAdsButton.SetActive (false);
		}
	}
	// Use this for initialization
	void Start () {
		musicSlider.value = SoundManager.instance.musicValue;
		soundSlider.value = SoundManager.instance.soundValue;
	}
	public void MusicSliderValueChanged () {
		SoundManager.instance.musicValueChanged (musicSlider.value);
	}
	public void SoundSliderValueChanged () {
		SoundManager.instance.soundValueChanged (soundSlider.value);
	}
	public void RateUsClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		// Stores 1 under RateUs before opening the URL from the shared singleton.
		PlayerPrefs.SetInt("RateUs", 1);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
	}
	public void BackButtonClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		GetComponent<Animation>().Play ("CloseDialogue");
	}
	public void RemoveAdsClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		Debug.Log ("Going to Purchase " + removeAds);
		PELDERIXInAppPurchases.PurchaseItem (removeAds, this);
	}
	public void PurchaseSuccessful(string id) {
		// Any id other than the remove-ads SKU is ignored, because this dialog only sells that
		// product.
		if (id.Equals(removeAds)) {
			removeAdsButton.SetActive(false);
			ConsoliPELDERIXUtills.removeAds();
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
			Debug.Log("Remove Ads Purchased");
		} 
	}
	public void PurchaseCanceled (string id) {
	}
	public void HideDialogue () {
		gameObject.SetActive (false);
	}
}
