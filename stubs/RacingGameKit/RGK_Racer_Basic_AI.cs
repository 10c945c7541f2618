// Stand-in for RacingGameKit (a car racing kit): the basic AI racer, steering toward the next waypoint.
using UnityEngine;
using RacingGameKit.RGKCar;

namespace RacingGameKit.Racers
{
	/// <summary>
	/// Each frame, while the engine runs, moves the car's x toward the x of the nearest active
	/// WayPointItem ahead of it (smallest z greater than the car's), at SteerSpeed units a second.
	/// </summary>
	public class RGK_Racer_Basic_AI : MonoBehaviour
	{
		public float SteerSpeed = 20f;

		void Update()
		{
			RGKCar_Engine engine = GetComponent<RGKCar_Engine>();
			if(engine == null || !engine.enabled || engine.IsStopped)
				return;

			WayPointItem next = NextWayPoint();
			if(next == null)
				return;

			Vector3 position = transform.position;
			float targetX = next.transform.position.x;
			float step = SteerSpeed * Time.deltaTime;

			if(position.x < targetX)
				position.x = System.Math.Min(position.x + step, targetX);
			else if(position.x > targetX)
				position.x = System.Math.Max(position.x - step, targetX);

			transform.position = position;
		}

		WayPointItem NextWayPoint()
		{
			float carZ = transform.position.z;
			WayPointItem nearest = null;

			foreach(WayPointItem item in FindObjectsOfType<WayPointItem>())
			{
				if(!item.enabled)
					continue;

				float z = item.transform.position.z;
				if(z > carZ && (nearest == null || z < nearest.transform.position.z))
					nearest = item;
			}
			return nearest;
		}

		/// <summary>
		/// Puts the car upright at the point, raised by height, with no speed.
		/// </summary>
		public void RecoverCar(Transform point, float height)
		{
			if(point != null)
				transform.position = point.position + Vector3.up * height;
			transform.rotation = Quaternion.identity;

			RGKCar_Engine engine = GetComponent<RGKCar_Engine>();
			if(engine != null)
			{
				engine.SpeedAsKM = 0;
				engine.Recover();
			}

			Rigidbody body = GetComponent<Rigidbody>();
			if(body != null)
				body.velocity = Vector3.zero;
		}
	}
}
