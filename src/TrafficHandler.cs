/*
 * Five seconds after Start, deactivates every listed traffic car if the current level is 9; in any
 * other level it does nothing.
 */
using UnityEngine;
using System.Collections;

public class TrafficHandler : MonoBehaviour {
	public GameObject[] trafficCars;
	void Start () {
		StartCoroutine (HandleTrafficCars ());
	}
	IEnumerator HandleTrafficCars () {
		yield return new WaitForSeconds (5);
		if (GameConstants.currentLevel == 9) {
			for (int i = 0; i < trafficCars.Length; i++) {
				trafficCars[i].SetActive(false);
			}
		}
	}
}
