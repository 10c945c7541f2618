// Stand-in for RacingGameKit (a car racing kit): a car wheel; the stand-in has no wheel physics.
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	public class RGKCar_Wheel : MonoBehaviour
	{
	}
}
