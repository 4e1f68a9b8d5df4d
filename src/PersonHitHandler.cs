/*
 * Plays a scripted accident in a coroutine. After walkingDelay the walker starts along its spline;
 * after hitDelay it stops and stumbles, and the wheel animations halt. Six seconds later the
 * cut-scene camera and the walker are swapped for the pickup spot and the injured person,
 * ShowLevelObjective is raised and traffic appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PersonHitHandler : MonoBehaviour {

	public delegate void ShowObjective ();

	public static event ShowObjective ShowLevelObjective;

	public GameObject walkingPerson;
	public GameObject pickingSpot;
	public GameObject cutSceneCam;
	public Animation[] wheelAnims;
	public float hitDelay, walkingDelay;
	Animator walk;

	SWS.splineMove walkingPersonMovement;

	public GameObject realInjuredPerson;

	public GameObject trafficCar;

	void Awake () {
		// The traffic car stays hidden through the cut scene and is enabled only at the end of
		// PersonHit.
		trafficCar.SetActive (false);
	}

	void Start () {
		walkingPersonMovement = walkingPerson.GetComponent<SWS.splineMove> ();
		walk = walkingPerson.GetComponent<Animator> ();
		StartCoroutine (PersonHit ());

	}

	IEnumerator PersonHit () {
		SoundManager.instance.SetCutScene7 (true);
		yield return new WaitForSeconds (walkingDelay);

		walkingPersonMovement.StartMove ();
		yield return new WaitForSeconds (hitDelay);

		walkingPersonMovement.Stop ();
		SoundManager.instance.PlayOuchSound ();
		walk.SetBool ("Stumble", true);

		for (int i = 0; i < wheelAnims.Length; i++) {
			wheelAnims [i].Stop ();
		}
		yield return new WaitForSeconds (6f);

		cutSceneCam.SetActive (false);
		pickingSpot.SetActive (true);
		realInjuredPerson.SetActive (true);

		walkingPerson.SetActive (false);
		SoundManager.instance.SetCutScene7 (false);

		if (ShowLevelObjective != null) {
			ShowLevelObjective ();
		}

		trafficCar.SetActive (true);
	}
}
