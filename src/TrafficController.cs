/*
 * While a Player-tagged collider is inside the trigger, this pauses the spline car and stops its
 * wheel animations, and resumes both on exit. The horn sounds on entry except in level 5.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour {
	public SWS.splineMove car;
	public Animation[] wheelAnims;
	void OnTriggerEnter (Collider other) {
		if (other.tag.Equals ("Player")) {
			if(GameConstants.currentLevel != 5){
				SoundManager.instance.PlayHornSound();
			}
			car.Pause (0);
			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims[i].Stop();
			}
		}
	}
	/// <summary>
	/// The pause is repeated on every physics step the player stays inside.
	/// </summary>
	void OnTriggerStay (Collider other) {
		if (other.tag.Equals ("Player")) {
			car.Pause (0);
			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims[i].Stop();
			}
		}
	}
	void OnTriggerExit (Collider other) {
		if (other.tag.Equals ("Player")) {
			car.Resume ();
			for (int i = 0; i < wheelAnims.Length; i++) {
				wheelAnims[i].Play();
			}
		}
	}
}
