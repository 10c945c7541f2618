// Stand-in for RacingGameKit (a car racing kit): the race manager that spawns the racer and starts the race.
using UnityEngine;

namespace RacingGameKit
{
	/// <summary>
	/// Spawns the first AI racer prefab at its own position on Start; the race is neither ready
	/// nor started until StartRace is called.
	/// </summary>
	public class Race_Manager : MonoBehaviour
	{
		public GameObject[] AIRacerPrefab = new GameObject[1];

		public bool IsRaceReady { get; private set; }
		public bool IsRaceStarted { get; private set; }

		void Start()
		{
			// The clone keeps Unity's "(Clone)" suffix, which is how the game finds the car.
			if(AIRacerPrefab != null && AIRacerPrefab.Length > 0 && AIRacerPrefab[0] != null)
				Instantiate(AIRacerPrefab[0], transform.position, Quaternion.identity);
		}

		public void StartRace()
		{
			IsRaceReady = true;
			IsRaceStarted = true;
		}
	}
}
