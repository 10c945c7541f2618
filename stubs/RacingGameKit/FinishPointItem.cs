// Stand-in for RacingGameKit (a car racing kit): the finish line marker.
using UnityEngine;

namespace RacingGameKit
{
	public class FinishPointItem : MonoBehaviour
	{
	}
}
