/*
 * Opening cutscene for a fire level. Cutscene, fire and help sounds start, and after delay seconds
 * the dummy vehicles are swapped for real ones. The characters and pickup point are then enabled,
 * the cutscene camera and audio end, and ShowLevelObjective is raised.
 */
using UnityEngine;
using System.Collections;

public class RoofTopFireHandler : MonoBehaviour {
	public GameObject pickingPoint;
	public GameObject cutSceneCam;
	public GameObject dummyAmbulance;
	public GameObject dummyFireCar;
	public GameObject realAmbulance;
	public GameObject realFireCar;
	public GameObject characters;

	/// <summary>
	/// Seconds the cutscene runs before the gameplay objects are swapped in; it is set on the
	/// component.
	/// </summary>
	public float delay;

	public delegate void ShowObjective();
	public static event ShowObjective ShowLevelObjective;
	void Start () {
		StartCoroutine (BuildingOnFire ());
	}

	IEnumerator BuildingOnFire(){
		SoundManager.instance.SetCutScene1 (true);
		SoundManager.instance.PlayFireFlam ();
		SoundManager.instance.PlayHelpSound ();
		yield return new WaitForSeconds (delay);
		cutSceneCam.SetActive (false);
		dummyAmbulance.SetActive (false);
		dummyFireCar.SetActive (false);
		characters.SetActive (true);
		realAmbulance.SetActive (true);
		realFireCar.SetActive (true);
		pickingPoint.SetActive (true);
		SoundManager.instance.SetCutScene1 (false);
		if (ShowLevelObjective != null)
			ShowLevelObjective ();

	}
}
