// Stand-in for RacingGameKit (a car racing kit): the car engine, reduced to speeding up along +z.
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	/// <summary>
	/// While enabled, speeds the car up to its limit (the setup's LimitSpeedTo when
	/// LimitEngineSpeed is on, else TopSpeed), moves it forward along z and writes the
	/// Rigidbody's velocity. A solid hit on an object without a Rigidbody stops it until Recover.
	/// </summary>
	public class RGKCar_Engine : MonoBehaviour
	{
		public float SpeedAsKM;            // km/h
		public float TopSpeed = 200f;      // km/h
		public float Acceleration = 40f;   // km/h per second

		private bool stopped;

		public bool IsStopped
		{
			get { return stopped; }
		}

		void Update()
		{
			Rigidbody body = GetComponent<Rigidbody>();

			if(stopped)
			{
				SpeedAsKM = 0;
				if(body != null)
					body.velocity = Vector3.zero;
				return;
			}

			float target = TopSpeed;
			RGKCar_Setup setup = GetComponent<RGKCar_Setup>();
			if(setup != null && setup.EngineData != null && setup.EngineData.LimitEngineSpeed)
				target = setup.EngineData.LimitSpeedTo;

			float step = Acceleration * Time.deltaTime;
			if(SpeedAsKM < target)
				SpeedAsKM = System.Math.Min(SpeedAsKM + step, target);
			else if(SpeedAsKM > target)
				SpeedAsKM = System.Math.Max(SpeedAsKM - step, target);

			float metresPerSecond = SpeedAsKM / 3.6f;
			transform.position = transform.position + new Vector3(0, 0, metresPerSecond * Time.deltaTime);

			if(body != null)
				body.velocity = new Vector3(0, 0, metresPerSecond);
		}

		void OnCollisionEnter(Collision collision)
		{
			// Only solid objects without a body of their own (walls, obstacles) stop the car.
			if(collision.rigidbody == null && collision.collider != null && !collision.collider.isTrigger)
			{
				SpeedAsKM = 0;
				stopped = true;

				Rigidbody body = GetComponent<Rigidbody>();
				if(body != null)
					body.velocity = Vector3.zero;
			}
		}

		/// <summary>
		/// Lets a stopped car drive again (called when the racer is recovered).
		/// </summary>
		public void Recover()
		{
			stopped = false;
		}
	}
}
