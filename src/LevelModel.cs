using UnityEngine;

/// <summary>
/// Per-level data read by LevelHandler; one child of the LevelHandler per level, in level order.
/// </summary>
public class LevelModel : MonoBehaviour {

	public Transform startPosition;
	public Transform pickingPosition;
	public bool isShootingLevel;
	public bool isRescueLevel;
	public string objectiveText;
	public int criminalCount;
}
