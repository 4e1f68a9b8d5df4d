using UnityEngine;
public class ActivateAttack : MonoBehaviour {

	public delegate void AttackTarget(Transform parent_, Transform target);
	public static event AttackTarget OnAttackTarget;

	public Transform parent_;

	/// <summary>
	/// Only objects tagged Player start an attack, and parent_ tells listeners which enemy is
	/// attacking.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Player")) {
			if (OnAttackTarget != null)
				OnAttackTarget (parent_, other.transform);
		}
	}

}
