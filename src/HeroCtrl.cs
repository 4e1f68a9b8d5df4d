using UnityEngine;

/// <summary>
/// The hero's animation control that HeroControllerExtension drives.
/// </summary>
public class HeroCtrl : MonoBehaviour {

	public RuntimeAnimatorController carryingController;
	Animator anim;

	void Awake () {
		anim = GetComponent<Animator> ();
	}

	public void GotHit () {
		anim.SetBool ("isHit", true);
	}

	public void SetPickUpAnimValue (bool value) {
		anim.SetBool ("isPickUp", value);
	}

	/// <summary>
	/// Once the person is picked up, the hero moves with the carrying controller.
	/// </summary>
	public void ChangeAnimator () {
		anim.runtimeAnimatorController = carryingController;
	}
}
