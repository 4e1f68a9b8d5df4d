using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	public GameObject joyStickHint;
	public GameObject tutorialEndDialogue;

	public void JoyStickTutorialEnd () {
		joyStickHint.SetActive (false);
	}

	/// <summary>
	/// Tutorial_Done is what Tutorial_Show_Enabler reads to stay off on later runs.
	/// </summary>
	public void FinalPointReached () {
		PlayerPrefs.SetInt ("Tutorial_Done", 1);
		tutorialEndDialogue.SetActive (true);
	}
}
