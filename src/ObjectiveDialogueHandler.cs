/*
 * Shows a level objective box. SetObjectiveText fills its label, and the OK button resumes time,
 * hides the box and raises ShowSwitchHeroButton if anything listens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogueHandler : MonoBehaviour {

	public delegate void ShowGamePlayControls (bool val, GameObject dialogueReference);

	public static event ShowGamePlayControls ShowControls;

	public delegate void ShowSwitchButton ();

	public static event ShowSwitchButton ShowSwitchHeroButton;

	string objectiveText;

	public Text objectiveTextField;

	void Start () {
		SoundManager.instance.PlayDialogueBoxSound ();
	}

	public void SetObjectiveText (string text) {
		objectiveText = text;
		objectiveTextField.text = objectiveText;
	}

	public void OkButtonClicked () {
		SoundManager.instance.PlayButtonClickSound ();
		// Resets the time scale to 1 so gameplay runs at normal speed once the box closes.
		Time.timeScale = 1;
		this.gameObject.SetActive (false);

		if (ShowSwitchHeroButton != null) {
			ShowSwitchHeroButton ();
		}
	}
}
