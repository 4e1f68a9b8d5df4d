/*
 * Finds the PlanarReflection and WaterBase on its parent, or on itself when it has no parent.
 * Whenever a camera is about to render this tile, it notifies both, passing its transform and that
 * camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;
 
	public void Start (){
		AcquireComponents();
	}
 
	void AcquireComponents() {
		// Only unset fields are looked up, so references assigned in the Inspector are kept.
		if(!reflection) {
			if( transform.parent ){
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}
			else{
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
 
		if(!waterBase) {
			if( transform.parent ){
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else{
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}
 
	public void OnWillRenderObject (){
		 // Either component may be absent, and each is notified only if found.
		 if(reflection) {
			reflection.WaterTileBeingRendered (transform, Camera.current);
		 }
		 if(waterBase) {
			waterBase.WaterTileBeingRendered (transform, Camera.current);
		 }
	}
}
