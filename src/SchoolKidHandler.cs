/*
 * Car-crash cutscene. Four seconds after the cutscene audio starts, a crash sound plays, and the
 * spline-driven car stops 0.6 s later. Three seconds after that, the cutscene camera and moving
 * cars give way to dummy cars, the child, the man and the pickup spot, and ShowLevelObjective is
 * raised.
 */
using UnityEngine;
using System.Collections;
using SWS;
public class SchoolKidHandler : MonoBehaviour {
	public GameObject Child;
	public GameObject Man;
	public GameObject cutSceneCam;
	public GameObject pickingSpot;
	public splineMove Car;
	public GameObject dummyCar;
	public GameObject Car2;
	public GameObject dummyCar2;
	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;
	void Start () {
		StartCoroutine (SchoolKidLevel());
	}


	IEnumerator SchoolKidLevel(){
		SoundManager.instance.SetCutScene3 (true);
		yield return new WaitForSeconds (4);
		SoundManager.instance.PlayCarCrashSound ();
		yield return new WaitForSeconds (0.6f);
		// Stopping the path movement leaves the car at the crash point until it is deactivated.
		Car.Stop ();
		yield return new WaitForSeconds (3f);
		cutSceneCam.SetActive (false);
		Child.SetActive (true);
		Man.SetActive (true);
		pickingSpot.SetActive (true);
		dummyCar.SetActive (true);
		dummyCar2.SetActive (true);
		Car.gameObject.SetActive (false);
		Car2.SetActive (false);
		SoundManager.instance.SetCutScene3(false);
		if (ShowLevelObjective != null)
			ShowLevelObjective ();
	}
}
