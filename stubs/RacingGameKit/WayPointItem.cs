// Stand-in for RacingGameKit (a car racing kit): a waypoint marker the AI racers head for.
using UnityEngine;

namespace RacingGameKit
{
	public class WayPointItem : MonoBehaviour
	{
	}
}
