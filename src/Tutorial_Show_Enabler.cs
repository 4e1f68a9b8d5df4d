/*
 * Disables itself at Start once the tutorial is saved as done. Otherwise, when an object whose
 * root is tagged PlayerCar enters, it freezes the car's physics and enables the transform button's
 * animator.
 */
using UnityEngine;

public class Tutorial_Show_Enabler : MonoBehaviour {
	public GameObject transformButton,car;

	// Use this for initialization
	void Start () {
		
			if (PlayerPrefs.GetInt ("Tutorial_Done", 0) == 1) {
				this.gameObject.SetActive(false);
			}
		
	}
	void OnTriggerEnter(Collider col){
		if(col.transform.root.CompareTag("PlayerCar")){
			car.GetComponent<Rigidbody>().isKinematic = true;
			transformButton.GetComponent<Animator>().enabled = true ;
		}
	}
}
