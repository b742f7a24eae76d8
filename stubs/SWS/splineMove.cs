// Stands in for splineMove of the Simple Waypoint System, an asset-store package that no registry
// serves: it moves its object along its waypoints, facing the way it goes, with only what
// StopTarffic calls.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5f;
		int next;
		bool stopped;

		void Update ()
		{
			if (stopped)
				return;
			Vector3 way = waypoints [next] - transform.position;
			if (way.magnitude <= speed * Time.deltaTime) {
				transform.position = waypoints [next];
				next = (next + 1) % waypoints.Length;
			} else {
				transform.rotation = Quaternion.LookRotation (way);
				transform.position = transform.position + way.normalized * (speed * Time.deltaTime);
			}
		}

		// Halts where it is.
		public void Stop ()
		{
			stopped = true;
		}

		// Goes on from where it stopped.
		public void StartMove2 ()
		{
			stopped = false;
		}
	}
}
