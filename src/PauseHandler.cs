/*
 * Handles the pause-menu buttons, each of which resets the time scale to 1 and plays the click
 * sound. Resume raises ShowGameControls with this menu object. Home and Restart both raise
 * OnRestartPressed, and Restart also sets GameConstants.PlayLevel first.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour {

	public delegate void RestartButtonPressed ();

	public static event RestartButtonPressed OnRestartPressed ;

	public delegate void ShowControls (GameObject dialogueReference);

	public static event ShowControls ShowGameControls;

	public void ResumeClicked () {
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound ();

		if (ShowGameControls != null) {
			ShowGameControls (this.gameObject);
		}
	}

	public void HomeClicked () {
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) { 
			OnRestartPressed ();
		}
	}

	public void RestartClicked () {
		GameConstants.PlayLevel = true;
		Time.timeScale = 1;
		SoundManager.instance.PlayButtonClickSound ();
		if (OnRestartPressed != null) {
			OnRestartPressed ();
		}
	}
}
