/*
 * Starts each run. Play discards the previous race-manager copy and resets run status, road tiles
 * and the driven car. It then spawns a fresh Race_Manager from the serialized reference and puts
 * the chosen or last played car prefab in its first AI racer slot. It hands that manager to
 * DriveManager and RoadTileManager before switching to the gameplay screen. OnClickPlay first
 * removes audio-source children from the game camera, then calls Play with the default car id.
 */
using UnityEngine;
using RacingGameKit;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager> 
{
	//references
	[SerializeField]
	private Race_Manager raceManagerReference;
    [SerializeField]
    private DriveManager driveManager;
    [SerializeField] private RoadTileManager roadTilesManager;
    [SerializeField]
	private List<GameObject> carsPrefabs;

	[SerializeField]
	private GameObject gameCamera;

	private Race_Manager raceManager;

	private GameObject raceManagerGameObject = null;

	public CarId CurrentCarId
	{
		private set;
		get;
	}

	public DriveManager DriveManager
	{
		get { return driveManager; }
	}

	public void Play(CarId carId = CarId.INVALID_CAR_ID)
	{	
		if(raceManagerGameObject != null)
		{
			Destroy(raceManagerGameObject);
		}
		
		RunStatus.Reset();
		driveManager.DestroyCar();
		
		driveManager.RaceManager = null;
		roadTilesManager.Reset();
		raceManagerGameObject = Instantiate(raceManagerReference.gameObject);
		raceManager = raceManagerGameObject.GetComponent<Race_Manager>();
		raceManager.gameObject.SetActive(true);
		// Removes the "(Clone)" suffix that Instantiate adds, so the copy carries the reference's
		// name.
		raceManager.name = raceManager.name.Replace("(Clone)", string.Empty);
		
		if(carId != CarId.INVALID_CAR_ID)
		{
			// carsPrefabs is indexed by the CarId value, so its order must match the enum. This
			// slot holds the prefab whose clone DriveManager later searches for by name.
			raceManager.AIRacerPrefab[0] = carsPrefabs[(int)carId];
			PlayerStatus.SaveLastPlayedCar((int)carId);
			// Car usage is reported only when more than one car has been purchased.
			if(PlayerStatus.GetPurchasedCarsIds().Count > 1)
			Singleton<UnityAnalyticsIntegration>.Instance.CarUsedPerRun(carId);
		}
		else
		{
			// With no id given, the last played car is used and becomes CurrentCarId.
			raceManager.AIRacerPrefab[0] = carsPrefabs[(int)PlayerStatus.GetLastPlayedCar()];
			carId = PlayerStatus.GetLastPlayedCar();
			if(PlayerStatus.GetPurchasedCarsIds().Count > 1)
			Singleton<UnityAnalyticsIntegration>.Instance.CarUsedPerRun(PlayerStatus.GetLastPlayedCar());
		}
		
		CurrentCarId = carId;
		
		driveManager.RaceManager = raceManager;
		roadTilesManager.RaceManager = raceManager;

		roadTilesManager.RemoveCrossers();

		Singleton<ScreensManager>.Instance.ChangeScreen(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN);
	}

	public void OnClickPlay()
	{
		if(gameCamera == null)
		{
			gameCamera = GameObject.Find("_GameCamera");
		}

		// With more than one child, children whose names contain "audiosource" (case-sensitive)
		// are gathered and then destroyed.
		if(gameCamera.transform.childCount > 1)
		{
			List<GameObject> audioSourceChildren = new List<GameObject>();

			for(int i = 0; i < gameCamera.transform.childCount; i++)
			{
				if(gameCamera.transform.GetChild(i).name.Contains("audiosource"))
				{
					audioSourceChildren.Add(gameCamera.transform.GetChild(i).gameObject);
				}
			}

			foreach(GameObject go in audioSourceChildren)
			{
				Destroy(go);	
			}
		}

		Play();
	}

	public void StartRace()
	{
		raceManager.StartRace();
	}

    
}
