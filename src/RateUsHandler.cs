/*
 * Button handlers for a rating dialogue. Each handler plays a click and the CloseDialogue
 * animation. Rate and Never also store RateUs as 1, and Rate opens the URL returned by RateUsURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsHandler : MonoBehaviour {

	public void RateUsClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		GetComponent<Animation> ().Play ("CloseDialogue");
	}

	public void NotNowClicked(){
		SoundManager.instance.PlayButtonClickSound ();
		GetComponent<Animation> ().Play ("CloseDialogue");
	}

	public void NeverClicked(){
		PlayerPrefs.SetInt ("RateUs", 1);
		SoundManager.instance.PlayButtonClickSound ();
		GetComponent<Animation> ().Play ("CloseDialogue");
	}

	public void HideDialogue(){
		gameObject.SetActive (false);
	}
}
