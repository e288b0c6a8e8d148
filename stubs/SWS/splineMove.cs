// A plain stand-in for the waypoint asset's splineMove, which can't be had here: it walks its
// object along the waypoints that the scene gives it and stops on the last one.
using UnityEngine;

namespace SWS
{
	/// <summary>
	/// Walks its object from the first waypoint to the last at speed units a second.
	/// </summary>
	public class splineMove : MonoBehaviour
	{
		public Vector3[] points;
		public float speed = 5;
		/// <summary>
		/// Index of the waypoint last reached.
		/// </summary>
		public int currentPoint;
		public bool paused;
		float pauseLeft;

		void Start ()
		{
			transform.position = points[0];
		}

		void Update ()
		{
			if (paused)
			{
				// A pause of 0 seconds lasts for good.
				if (pauseLeft <= 0 || (pauseLeft -= Time.deltaTime) > 0)
					return;
				paused = false;
			}
			if (currentPoint + 1 < points.Length)
			{
				transform.position = Vector3.MoveTowards (transform.position, points[currentPoint + 1], speed * Time.deltaTime);
				if (Vector3.Distance (transform.position, points[currentPoint + 1]) == 0)
					currentPoint++;
			}
		}

		/// <summary>
		/// Stops the walk for seconds; 0 stops it for good.
		/// </summary>
		public void Pause (float seconds)
		{
			paused = true;
			pauseLeft = seconds;
		}
	}
}
