// Stand-in for Simple Waypoint System's path mover: it only keeps whether the object moves along its path.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool moving = true;

		public void Pause(float seconds)
		{
			moving = false;
			Debug.Log("splineMove paused");
		}

		public void Resume()
		{
			moving = true;
			Debug.Log("splineMove resumed");
		}
	}
}
