/*
 * Trigger area for objects tagged Rocket. On enemy areas it applies 200 damage through the
 * parent's CharacterDamage. In both cases it hides the rocket, plays a blast and destroys the
 * rocket one second later.
 */
using UnityEngine;
using System.Collections;

public class RocketDamage_AreaHandler : MonoBehaviour {

	public bool isEnemy;

	void OnTriggerEnter(Collider col){
		if (col.transform.CompareTag ("Rocket") && isEnemy) {
			GetComponentInParent<CharacterDamage> ().ApplyDamage (200, Vector3.zero, Vector3.zero, transform,true);
			StartCoroutine (DestroyMissile (col.gameObject));
		} else if (col.transform.CompareTag ("Rocket")) {
			StartCoroutine (DestroyMissile (col.gameObject));
		}

	}


	IEnumerator DestroyMissile(GameObject missile){
		// Hiding the renderer makes the rocket vanish at once while its object lingers for the
		// one-second wait.
		missile.GetComponent<MeshRenderer> ().enabled = false;
		SoundManager.instance.PlayBlastSound ();
		yield return new WaitForSeconds (1f);
		Destroy (missile);
	}

}
