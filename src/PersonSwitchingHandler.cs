/*
 * Swaps the lying figure for the carried one for the current level. Only levels 1, 3, 5, 6 and 9
 * have a pair; any other level changes nothing.
 */
using UnityEngine;

public class PersonSwitchingHandler : MonoBehaviour {

	public GameObject level1LyingPerson;
	public GameObject level1PersonInHand;

	public GameObject level3LyingPerson;
	public GameObject level3PersonInHand;

	public GameObject level6LyingPerson;
	public GameObject level6PersonInHand;

	public GameObject level5LyingPerson;
	public GameObject level5PersonInHand;

	public GameObject level9LyingPerson;
	public GameObject level9PersonInHand;

	int currentLevel;

	public void SwitchPersons () {
		// The level is read at call time rather than cached, so it decides the swap when
		// SwitchPersons runs; for example, level 5 hides level5LyingPerson and shows
		// level5PersonInHand.
		currentLevel = GameConstants.currentLevel;

		if (currentLevel == 1) {
			level1LyingPerson.SetActive (false);
			level1PersonInHand.SetActive (true);
		} else if (currentLevel == 3) {
			level3LyingPerson.SetActive (false);
			level3PersonInHand.SetActive (true);
		} else if (currentLevel == 5) {
			level5LyingPerson.SetActive (false);
			level5PersonInHand.SetActive (true);
		} else if (currentLevel == 6) {
			level6LyingPerson.SetActive (false);
			level6PersonInHand.SetActive (true);
		} else if (currentLevel == 9) {
			level9LyingPerson.SetActive (false);
			level9PersonInHand.SetActive (true);
		}
	}


}
