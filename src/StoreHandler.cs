/*
 * Runs a store dialog. Each time the dialog is enabled, it hides the button of every product that
 * saved prefs mark as owned. A click builds a SKU from the shared prefix and a postfix, then
 * starts a purchase with this object as the callback. When the success callback matches one of the
 * four SKUs, it hides that button, records ownership and logs a screen event. BackButtonClicked
 * only plays the close animation, and HideDialogue deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreHandler : MonoBehaviour ,IGSSInAppPurchases {

	public GameObject removeAdsButton;
	public GameObject doubleTimeButton;
	public GameObject doubleStaminaButton;
	public GameObject doubleHealthButton;
	private string removeAds = "com.pelderix.flying.spider.superhero.survival.remove_ads";
	private string doubleTime = "com.pelderix.flying.spider.superhero.survival.double_time";
	private string doubleStamina = "com.pelderix.flying.spider.superhero.survival.double_stamina";
	private string doubleHealth = "com.pelderix.flying.spider.superhero.survival.double_health";
	/// <summary>
	/// InAppClicked appends the postfix to this prefix, so a postfix that completes one of the four
	/// SKU fields lets PurchaseSuccessful match that product.
	/// </summary>
	private string prefix = "com.pelderix.flying.spider.superhero.survival.";
	private void OnEnable () {
		HideButtons ();
	}
	/// <summary>
	/// An empty or unknown postfix is still sent to the purchase call, but its SKU matches no
	/// branch in PurchaseSuccessful.
	/// </summary>
	public void InAppClicked (string postfix) {
		SoundManager.instance.PlayButtonClickSound ();
		string sku = prefix + postfix;
		Debug.Log ("Going to Purchase " + sku);
		PELDERIXInAppPurchases.PurchaseItem (sku, this);
	}
	/// <summary>
	/// An id that matches none of the four SKUs is ignored; the remove-ads flag is not written here
	/// directly but left to ConsoliPELDERIXUtills.removeAds.
	/// </summary>
	public void PurchaseSuccessful(string id) {
		if (id.Equals(removeAds)) {
			removeAdsButton.SetActive(false);
			ConsoliPELDERIXUtills.removeAds();
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Remove Ads Purchased");
			Debug.Log("Remove Ads Purchased");
		} else if(id.Equals(doubleTime)){
			doubleTimeButton.SetActive(false);
			// Saving 1 here makes HideButtons keep this button hidden the next time the dialog is
			// enabled.
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleTime, 1);
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Double Time Purchased");
			Debug.Log("Double Time Purchased");
		}else if (id.Equals(doubleStamina)){
			doubleStaminaButton.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleStamina, 1);
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Double Stamina Purchased");
			Debug.Log("Double Stamina Purchased");
		}else if (id.Equals(doubleHealth)){
			doubleHealthButton.SetActive(false);
			PlayerPrefs.SetInt (MyPlayerPrefs.doubleHealth, 1);
			ConsoliAds.Instance.LogScreen(ConsoliAds.Instance.productName + " => Store => Double Health Purchased");
			Debug.Log("Double Health Purchased");
		}
	}
	public void PurchaseCanceled (string id) {
	
	}
	/// <summary>
	/// Missing keys default to 0, so a fresh install shows all four buttons. Only a stored value of
	/// 1 hides one.
	/// </summary>
	private void HideButtons () {
		if (PlayerPrefs.GetInt (MyPlayerPrefs.removeAds, 0) == 1) {
			removeAdsButton.SetActive (false);
		}
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleTime, 0) == 1) {
			doubleTimeButton.SetActive (false);
		}	
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleStamina, 0) == 1) {
			doubleStaminaButton.SetActive (false);
		}	
		if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleHealth, 0) == 1) {
			doubleHealthButton.SetActive (false);
		}	
	}
	public void BackButtonClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		GetComponent<Animation>().Play ("CloseDialogue");
	}
	public void HideDialogue () {
		gameObject.SetActive (false);
	}
}
