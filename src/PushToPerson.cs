using UnityEngine;
using System.Collections;

public class PushToPerson : MonoBehaviour {

	public GameObject man;
	public GameObject criminal;
	public GameObject cutSceneCam;
	public GameObject pickingSpot;
	public GameObject dummyman;

	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;

	void Start () {
		StartCoroutine (PushPersonLevel());
	}


	IEnumerator PushPersonLevel(){
		SoundManager.instance.SetCutScene1 (true);
		// The two waits together give a nine-second lead-in before the push starts.
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (4);
		criminal.GetComponent<Animator> ().SetBool ("isPush", true);
		man.GetComponent<Animator> ().SetBool ("isStable", true);
		SoundManager.instance.PlayDeathSound ();
		yield return new WaitForSeconds (1.5f);
		man.GetComponent<Rigidbody> ().useGravity = true;
		// Gravity goes on before the Animator is turned off, so the man's Rigidbody moves him from
		// his current pose.
		man.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (1f);
		man.SetActive (false);
		dummyman.SetActive (true);
		criminal.SetActive (false);
		cutSceneCam.SetActive (false);
		pickingSpot.SetActive (true);
		SoundManager.instance.SetCutScene1 (false);
		// The null check skips the raise when no subscriber is attached.
		if (ShowLevelObjective != null)
			ShowLevelObjective ();
	}
}
