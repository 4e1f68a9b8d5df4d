/*
 * Fires once when a Player-tagged collider enters, broadcasting parent_ through a static event,
 * then disables itself.
 */
using UnityEngine;
public class ActivateAlert : MonoBehaviour {

	public delegate void AlertTarget(Transform parent_);
	public static event AlertTarget OnAlertTarget;

	private bool once;

	public Transform parent_;

	void OnTriggerEnter (Collider other) {

		Debug.Log (other.tag);

		if (other.CompareTag ("Player") && !once) {
			once = true;
			// The event is static, so every subscriber hears each alert.
			if (OnAlertTarget != null)
				OnAlertTarget (parent_);
		
			gameObject.SetActive (false);
		}

	}

}
