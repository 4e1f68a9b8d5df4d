/*
 * Runs the minigun each frame from the gunStartFiring flag that fireButton_State sets. While the
 * flag is on, the barrel spins, the tracer emission, muzzle mesh and firing sound are on, and
 * shells spawn every 0.1 s; when it is off, all of these stop. A line cast from this object to its
 * first child raises GunBulletsFired for a hit tagged Enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGun_FireScript_Handler : MonoBehaviour {

	public delegate void BulletsFired (GameObject enemy);

	public static event BulletsFired GunBulletsFired;

	public string enemyTag;
	public string envTag;

	private RaycastHit hit;

	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;

	public float customFire_delay;
	public float barrelRotationSpeed;

	public bool firing;
	public bool stopping = true;

	ParticleSystem pst;

	public bool gunStartFiring;
	bool once;

	void Start () {
		pst = bulletTracer.GetComponent <ParticleSystem> ();


		
	}

	void LateUpdate () {
		// The cast runs every frame whether or not the gun fires. ApplyDamage drops hits while
		// stopping is true, which lasts until the first frame with gunStartFiring set.
		if (Physics.Linecast (transform.position, transform.GetChild (0).position, out hit)) {
			if (hit.transform.CompareTag ("Enemy"))
				ApplyDamage (hit.transform.gameObject);
		}
		Debug.DrawLine (transform.position, transform.GetChild (0).position, Color.red);



		if (gunStartFiring) {
			fireBarrel_Rotation ();
			firing = true;
			stopping = false;

			// once stops the shell coroutine from starting again every frame; it is cleared on the
			// first frame after firing stops.
			if (!once) {
				once = true;
				StartCoroutine ("spawnEmptyBullets");
			}

			var em = pst.emission;
			em.enabled = true;

			SoundManager.instance.SetMiniGunFiredSound (true);

			miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer> ().enabled = true;
		} else if (!gunStartFiring) {
			once = false;
			StopCoroutine ("spawnEmptyBullets");
			firing = false;
			stopping = true;

			SoundManager.instance.SetMiniGunFiredSound (false);

			miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;

			var em = pst.emission;
			em.enabled = false;
		}
	}

	IEnumerator spawnEmptyBullets () {
		yield return new WaitForSeconds (0.1f);
		if (gunStartFiring) {
			Instantiate (emptyshells, emptyShellSpawn_location.transform.position, emptyShellSpawn_location.transform.rotation);
			// Restarts itself by name so the StopCoroutine call by the same name can end the
			// chain; each pass spawns one shell.
			StartCoroutine ("spawnEmptyBullets");
		}
	}

	public void fireButton_State (bool temp) {
		if (temp) {
			gunStartFiring = true;

		} else {
			gunStartFiring = false;
		}
	}

	void ApplyDamage (GameObject enemyObject) {
		if (!stopping) {
			if (GunBulletsFired != null) {
				GunBulletsFired (enemyObject);
			}
		}
	}

	void fireBarrel_Rotation () {
		miniGun_FrontSideRotator.transform.Rotate (0, 0, Time.deltaTime * barrelRotationSpeed);
	}
}
