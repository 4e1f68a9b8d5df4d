using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	public int speed = 50;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in degrees per second around Y, independent of frame rate.
		transform.Rotate (0, Time.deltaTime * speed, 0);
	}
}
