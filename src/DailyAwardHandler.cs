/*
 * Button handler: plays the click sound, adds 50 coins to the stored total, then hides its own
 * panel.
 */
using UnityEngine;

public class DailyAwardHandler : MonoBehaviour {

	public void ClaimAwardClicked(){
		SoundManager.instance.PlayButtonClickSound ();
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 50);
		this.gameObject.SetActive (false);
	}
}
