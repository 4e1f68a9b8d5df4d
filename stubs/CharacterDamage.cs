// Stand-in for the shooter asset's character health: damage takes hit points, and at zero the
// character dies (its object goes off).
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100;

	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer) {
		hitPoints -= damage;
		if (hitPoints <= 0) {
			hitPoints = 0;
			Debug.Log (name + " died");
			gameObject.SetActive (false);
		}
	}
}
