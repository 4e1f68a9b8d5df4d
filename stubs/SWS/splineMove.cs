// Stand-in for the SWS waypoint mover (splineMove): moves its object along the waypoints at its speed
// in straight lines; Pause holds it until Resume.
using UnityEngine;

namespace SWS {
	public class splineMove : MonoBehaviour {
		public Transform[] waypoints;
		public float speed = 5;
		int next;
		bool moving;
		bool paused;

		public void StartMove () {
			next = 0;
			moving = true;
			paused = false;
		}

		public void Pause (float seconds) {
			paused = true;
		}

		public void Resume () {
			paused = false;
		}

		public void Stop () {
			moving = false;
		}

		public void ChangeSpeed (float value) {
			speed = value;
		}

		void Update () {
			if (!moving || paused || waypoints == null || next >= waypoints.Length) return;
			Vector3 way = waypoints [next].position - transform.position;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step) {
				transform.position = waypoints [next].position;
				next++;
			} else {
				transform.position += way.normalized * step;
			}
		}
	}
}
