/*
 * Turns this character into the hero. ChangeToHero sets the animator flag. ShowParticles plays a
 * sound and raises the static event with true. SwitchPersons waits 0.3 seconds, raises the event
 * with false, then activates realHero and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class TansFormToHero : MonoBehaviour {
	public delegate void SetTransformParticle (bool value);
	public static event SetTransformParticle OnSetTransformParticle;
	public GameObject realHero;
	private Animator heroAnim;
	// Use this for initialization
	void Start () {
		heroAnim = gameObject.GetComponent<Animator> ();
	}
	public void ChangeToHero () {
		heroAnim.SetBool ("IsTransform", true);
	}
	public void ShowParticles () {
		SoundManager.instance.HeroTransferSound ();
		if (OnSetTransformParticle != null) {
			OnSetTransformParticle (true);
		}
	}
	public void SwitchPersons() {
		StartCoroutine (ShowRealHero ());
	}
	IEnumerator ShowRealHero () {
		yield return new WaitForSeconds (.3f);
		if (OnSetTransformParticle != null) {
			OnSetTransformParticle (false);
		}
		realHero.SetActive (true);
		gameObject.SetActive (false);
	}
}
