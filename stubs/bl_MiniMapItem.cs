// Stand-in for the minimap asset's item: the object's icon on the minimap, removed by DestroyItem.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour {
	public GameObject icon;

	public void DestroyItem (bool inmediate) {
		Destroy (icon);
	}
}
