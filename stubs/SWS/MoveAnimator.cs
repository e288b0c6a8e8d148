// A plain stand-in for the waypoint asset's MoveAnimator, which can't be had here: it measures how
// fast its object moves.
using UnityEngine;

namespace SWS
{
	/// <summary>
	/// How fast its object moved over the last frame, in units a second, so 0 once it stands
	/// still; a frame in which no time passed leaves it as it was.
	/// </summary>
	public class MoveAnimator : MonoBehaviour
	{
		public float speed;
		Vector3 lastPosition;

		void Start ()
		{
			lastPosition = transform.position;
		}

		void Update ()
		{
			if (Time.deltaTime > 0)
			{
				speed = Vector3.Distance (transform.position, lastPosition) / Time.deltaTime;
				lastPosition = transform.position;
			}
		}
	}
}
