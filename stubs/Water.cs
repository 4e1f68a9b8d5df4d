// Stand-in for the water renderer's parts (WaterBase, PlanarReflection): nothing is drawn; each counts
// the tiles it was asked to render.
using UnityEngine;

public class WaterBase : MonoBehaviour {
	public Material sharedMaterial;
	public int tilesRendered;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam) {
		tilesRendered++;
	}
}

public class PlanarReflection : MonoBehaviour {
	public int tilesRendered;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam) {
		tilesRendered++;
	}
}
