/*
 * On the first entry of a Player-tagged object, shows finalSpot, removes the minimap item, hides
 * the second child and map point, and raises OnPickingPosition; once ignores later entries.
 */
using UnityEngine;

public class PickUpHandler : MonoBehaviour {

	public delegate void PickUpPerson ();

	public static event PickUpPerson OnPickingPosition;

	public GameObject finalSpot;
	public GameObject mapPoint;

	bool once;

	void OnTriggerEnter (Collider other) {
		if (other.tag.Equals ("Player")) {
			if (!once) {
				once = true;
				finalSpot.SetActive (true);

				gameObject.GetComponent<bl_MiniMapItem> ().DestroyItem (true);
				transform.GetChild (1).gameObject.SetActive (false);

				mapPoint.SetActive (false);
				if (OnPickingPosition != null) {
					OnPickingPosition ();
				}
			}
		}
	}
}
