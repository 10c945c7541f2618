// Stand-in for RacingGameKit (a car racing kit): the car setup holding the engine's speed limit.
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	[System.Serializable]
	public class EngineDataClass
	{
		public bool LimitEngineSpeed;
		public float LimitSpeedTo;
	}

	public class RGKCar_Setup : MonoBehaviour
	{
		public EngineDataClass EngineData = new EngineDataClass();
	}
}
