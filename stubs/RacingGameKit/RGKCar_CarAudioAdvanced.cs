// Stand-in for RacingGameKit (a car racing kit): the car's engine audio; nothing to play here.
using UnityEngine;

namespace RacingGameKit.RGKCar
{
	public class RGKCar_CarAudioAdvanced : MonoBehaviour
	{
	}
}
