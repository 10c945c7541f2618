// Stand-in for RacingGameKit (a car racing kit): the race camera; only its style is kept here.
using UnityEngine;

namespace RacingGameKit
{
	public class Race_Camera : MonoBehaviour
	{
		public int cameraStyle;
	}
}
