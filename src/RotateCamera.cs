/*
 * Orbits this object around target about the world up axis at OrbitSpeed degrees per second,
 * holding the distance measured at Start.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour 
{
	public float DesiredMoonDistance;
	public Transform target;
	public float OrbitSpeed = 50f;
	// Use this for initialization
	void Start ()
	{
		DesiredMoonDistance =  Vector3.Distance (target.position, transform.position);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.RotateAround (target.position, Vector3.up, OrbitSpeed * Time.deltaTime);

		float CurrentDist = Vector3.Distance (target.position, transform.position);
		Vector3 CurVec = transform.position - target.position;
		// Moves along the target-to-camera line by the distance error, so any drift in radius is
		// pulled back to DesiredMoonDistance each frame.
		transform.position += (DesiredMoonDistance - CurrentDist) * (CurVec.normalized);       
	}
}
