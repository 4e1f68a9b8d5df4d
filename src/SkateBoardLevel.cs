using UnityEngine;
using System.Collections;

public class SkateBoardLevel : MonoBehaviour {
	public GameObject Child;
	public GameObject cutSceneCam;
	public GameObject pickingSpot;
	public GameObject dummyBoy;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	// Use this for initialization
	void Start () {
		StartCoroutine (SchoolKidLevel());
	}


	IEnumerator SchoolKidLevel(){
		SoundManager.instance.SetCutScene4 (true);
		SoundManager.instance.PlaySkatingSound ();
		yield return new WaitForSeconds (9);
		Child.GetComponent<Animator> ().SetBool ("isFell", true);
		// The skating loop is stopped together with the fall so the board sound doesn't continue
		// over the ouch.
		SoundManager.instance.StopSkatingSound ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.instance.PlayOuchSound ();
		yield return new WaitForSeconds (3f);
		Child.SetActive (false);
		yield return new WaitForSeconds (2f);
		cutSceneCam.SetActive (false);
		dummyBoy.SetActive (true);
		pickingSpot.SetActive (true);
		SoundManager.instance.SetCutScene4 (false);
		if (ShowLevelObjective != null)
			ShowLevelObjective ();
	}
}
