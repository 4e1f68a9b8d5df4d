/*
 * Each frame, including in edit mode, copies the assigned light's forward direction into the
 * shared water material's _WorldLightDir vector.
 */
using UnityEngine;
 
[RequireComponent (typeof(WaterBase))]
[ExecuteInEditMode]
public class SpecularLighting : MonoBehaviour {
	public Transform specularLight;
	private WaterBase waterBase;
 
	public void Start () {
		waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));	
	}

	public void  Update (){
		// Fetched again when missing, so the reference is restored before use.
		if(!waterBase) {
			waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
		}
		if (specularLight && waterBase.sharedMaterial) {
			waterBase.sharedMaterial.SetVector("_WorldLightDir",specularLight.transform.forward);
		}
	}
}
