using UnityEngine;
using System.Collections;

/// <summary>
/// Pulses the trail length between 0.1 and about 0.05 s, one 0.05 step every 0.1 s.
/// </summary>
public class TrailEffectManager : MonoBehaviour {
	TrailRenderer trailRender;
	bool isMoveUp = false;
	// Use this for initialization
	void Start () {
		trailRender = gameObject.GetComponent <TrailRenderer>();
		showTrailEffect ();
	}
	/// <summary>
	/// Each coroutine calls back here when it ends, so the pulse keeps running until the object is
	/// disabled.
	/// </summary>
	void showTrailEffect () {
		if (isMoveUp) {
			StartCoroutine (showTrailNext ());
		} else {
			StartCoroutine (showTrailBack ());
		}
	}
	IEnumerator showTrailBack () {
		// Starting at 0.2: 0.2 → 0.15 → 0.1 → 0.05, then the direction flips; float drift can add
		// one more step.
		if (trailRender.time >= 0.1f) {
			trailRender.time = trailRender.time - 0.05f;
		} else {
			isMoveUp = true;
		}
		yield return new WaitForSeconds (.1f);
		showTrailEffect ();
	}
	IEnumerator showTrailNext () {
		// At 0.1 the next pass flips back down; any value below 0.1 rises by 0.05.
		if (trailRender.time < 0.1f) {
			trailRender.time = trailRender.time + 0.05f;
		} else {
			isMoveUp = false;
		}
		yield return new WaitForSeconds (.1f);
		showTrailEffect ();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
