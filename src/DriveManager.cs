/*
 * Drives the player's car once GameManager assigns a Race_Manager. Update finds the spawned car
 * clone and records its start pose. From then on, each frame it scores distance, switches engine
 * and wheels with the race state, ramps the speed limit, places the camera and watches for a stuck
 * car. FixedUpdate steers by moving waypoint2 to a point ahead of the car, shifted by keys or
 * mouse and snapped to the track. When the car stays slow too long, RecoverCar either puts it back
 * on the road or explodes it through CollidedWithObstacle, which schedules a screenshot and
 * EndGame.
 */
using UnityEngine;
using RacingGameKit;
using System.Collections.Generic;

public class DriveManager : Singleton<DriveManager> 
{	
// Attributes

	#region Properties Get/Set

	public Race_Manager RaceManager
	{
		set { raceManager = value; }
		get { return raceManager; }
	}
		
	public GameObject Car 
	{ 
		get { return car; } 
	}

	public int CurrentDistance
	{
		get; private set;
	}

	public bool IsCarMovementEnabled
	{
		get
		{
			// A missing engine component compares equal to false through Unity's object-to-bool
			// conversion, so a car without an engine reports movement as disabled.
			if(car == null || car.GetComponent<RGKCar.RGKCar_Engine>() == false)
			{
				return false; 
			}
			return car.GetComponent<RGKCar.RGKCar_Engine>().enabled;
		}
	}
	
	public GameObject LastCollidedObject
	{
		get; set;
	}

	public float DistanceToScore
	{
		get { return distanceToScore; } 
	}

	public float CarInitialZPosition
	{
		get { return carInitialPosition.z; }
	}

	#endregion
	// References	
    [SerializeField] private Race_Manager raceManager;
		public Camera camera;		
		public Transform spawnpoint;
		[SerializeField] private WayPointItem waypoint2;
		[SerializeField] private WayPointItem waypoint1;
		[SerializeField] private FinishPointItem finishPoint;
		private GameObject car;
	
	// Positions
		private Vector3 carInitialPosition;
		private Quaternion carInitialRotation;	
	
	// Respawn control
		private float currentStuckTime;
    /// <summary>
    /// Seconds the car may stay at or below stuckSpeed before RecoverCar runs; the timer restarts
    /// whenever speed rises above stuckSpeed.
    /// </summary>
    [SerializeField] private float timeToResetOnStuck;
		private float currentTime;
    [SerializeField] private AnimationCurve carSpeed;
		/// <summary>
		/// Set when smoke is emitted after a collision; RecoverCar then explodes the car instead of
		/// respawning it, and Respawn and EndGame clear the flag.
		/// </summary>
		private bool willExplode;

		[SerializeField] private Vector3 hitObstacleCameraShakeAmount;
		[SerializeField] private float hitObstacleCameraShakeDuration;

		// DEBUG
	public bool isDebug;
	private GameObject debugCube;
    [SerializeField] private GameObject redVeePrefab;
	
	// Speed
    [SerializeField] private float stuckSpeed = 5f;
    [SerializeField] private float distanceToScore = 10f;
    [SerializeField] private float initialMaxCarSpeed = 80f;
    [SerializeField] private float finalMaxCarSpeed = 100f;
    [SerializeField] private float timeToAchieveFinalMaxSpeed = 120f;
		private bool updateMaxSpeed = true;

		private int message;
    [SerializeField] private float turnSpeed;

    [SerializeField] private LayerMask layerTrack;
		private GameObject debugOrigin, debugDirection;
		
		private List<RGKCar.RGKCar_Wheel> wheels;
		private RGKCar.RGKCar_CarAudioAdvanced carAudio;
		
		[SerializeField]
		private float trackCenter = 21f;

		/// <summary>
		/// Gates both score updates and camera placement; only StopCamera and ResumeCamera change
		/// it.
		/// </summary>
		private bool shouldCameraFollow;

// Methods
		
	void Start()
	{
		// Both references start empty, so Update does nothing until a Race_Manager is assigned and
		// then searches for the spawned car.
		raceManager = null;
		car = null;
		ResumeCamera();
		camera.GetComponent<Race_Camera>().cameraStyle = 1;
		willExplode = false;
		
		if(isDebug)
		{
			debugCube = Instantiate(redVeePrefab);
			debugCube.transform.position = waypoint2.transform.position;
		}
		currentStuckTime = 0;
		currentTime = 0;
	}
	
	void Update()	
	{
		if(raceManager == null)
			return;
		
		if(car == null)
		{
        	if(raceManager != null && raceManager.AIRacerPrefab.Length > 0)
			{
          		// Instantiate names a copy after its prefab plus "(Clone)", so this finds the
          		// spawned first AI racer. Find returns null until that car exists, and the search
          		// repeats every frame.
          		car = GameObject.Find(raceManager.AIRacerPrefab[0].name + "(Clone)");
				ResumeCamera();
				
				if(car != null)
				{
					carInitialPosition = car.transform.position; 
				   	carInitialRotation = car.transform.rotation;
					
					carAudio = car.GetComponent<RGKCar.RGKCar_CarAudioAdvanced>(); 
					wheels = null;
					
					waypoint2.transform.position = new Vector3(trackCenter, waypoint2.transform.position.y, waypoint2.transform.position.z); 
					if(isDebug)
						debugCube.transform.position = waypoint2.transform.position; 
					
					currentTime = 0;
					
					// Death mode turns off both the time-based speed ramp and the engine's speed
					// limit.
					updateMaxSpeed = !(PlayerStatus.IsDeathModeEnabled());

					car.GetComponent<RGKCar.RGKCar_Setup>().EngineData.LimitEngineSpeed = updateMaxSpeed;
				}
          	}
		}
		else
		{
			if(shouldCameraFollow)
			{
				// Counts whole distanceToScore units travelled from the start, truncated toward
				// zero. With distanceToScore 10, a car 257 units ahead scores 25, and a car 5
				// units behind scores 0.
				CurrentDistance = (int)((car.transform.position.z - carInitialPosition.z) / distanceToScore);

				Singleton<HudManager>.Instance.UpdateScore(CurrentDistance);
			}

			// Engine and wheels are switched off when the race is neither ready nor started, and
			// switched back on once it has started.
			if(!raceManager.IsRaceStarted && !raceManager.IsRaceReady && IsCarMovementEnabled)
				EnableCarMovement(false);
			else if(!IsCarMovementEnabled && raceManager.IsRaceStarted)
				EnableCarMovement(true);
			
			UpdateMaxSpeed(); CameraControl(); StuckResolver(); UpdateDebugCubePosition();

			// Return toggles between camera styles 1 and 2; only style 1 is positioned by
			// CameraControl.
			if(Input.GetKeyDown(KeyCode.Return))
			{
				if(camera.GetComponent<Race_Camera>().cameraStyle == 1)
					camera.GetComponent<Race_Camera>().cameraStyle = 2;
				else
					camera.GetComponent<Race_Camera>().cameraStyle = 1;
			}
		}
	}
	
	void FixedUpdate()
	{
		MouseControl();
	}
	
// Functions

	void UpdateMaxSpeed()
	{
		if(updateMaxSpeed)
		{
			currentTime += Time.deltaTime;
			
			// Blends from initialMaxCarSpeed to finalMaxCarSpeed by the curve value at
			// elapsed/total time. With 80, 100 and 120 s, and a curve giving 0.5 at 0.5, the limit
			// after 60 s is 90.
			float limitSpeedTo = initialMaxCarSpeed + (finalMaxCarSpeed - initialMaxCarSpeed) * carSpeed.Evaluate(currentTime / timeToAchieveFinalMaxSpeed);
			
			car.GetComponent<RGKCar.RGKCar_Setup>().EngineData.LimitSpeedTo = limitSpeedTo;
			// The current speed is also cut down to the new limit whenever it exceeds it.
			car.GetComponent<RGKCar.RGKCar_Engine>().SpeedAsKM = Mathf.Min(car.GetComponent<RGKCar.RGKCar_Engine>().SpeedAsKM, limitSpeedTo);
		}
	}
	
	void StuckResolver()
	{
		if(car != null && raceManager.IsRaceStarted)
		{
			// While the car is below y -2 the stuck check is skipped, and its timer neither
			// advances nor resets.
			if(car.transform.position.y < -2)
			{
				return;
			}

			if(Mathf.Abs(car.GetComponent<Rigidbody>().velocity.magnitude) <= stuckSpeed)
            {
				currentStuckTime += Time.deltaTime;

				// Smoke after a collision marks the car to explode on recovery.
				if(LastCollidedObject != null)
					EmitSmokeParticles();

				if(currentStuckTime >= timeToResetOnStuck)
				{
					currentStuckTime = 0;
					
					RecoverCar();
				}
			}
			else
			{
				currentStuckTime = 0;
			}
		}
	}
	
	void CameraControl()
	{
		if(camera.GetComponent<Race_Camera>().cameraStyle == 1)
		{
			CameraPositioning();
		}
	}
	
	void CameraPositioning()
	{
		if(!shouldCameraFollow) return;

		Vector3 p = car.transform.position;
		
		p.z += 10f;
		p.y += 10f;
		// The camera sits 10 above and 10 ahead of the car in z, but stays on the track's centre
		// line in x.
		p.x = trackCenter;
		
		camera.transform.position = p;
	}
	
	void UpdateDebugCubePosition()
	{
		if(car == null || !isDebug)
			return;
		
		Vector3 position = car.transform.position;
		
		position.z += 15f;
		position.x = waypoint2.transform.position.x;
		
		// Casts 20 units down from 5 above the point, against the track layer only; on a miss the
		// height stays the car's own.
		Ray r = new Ray(position + Vector3.up * 5f, Vector3.down);
		RaycastHit hit;
		if(Physics.Raycast(r, out hit, 20f, layerTrack))
			position.y = hit.point.y;
		
		debugCube.transform.position = position;			
	}
	
	/// <summary>
	/// Puts the steering target 15 units ahead of the car. A/D, or a held mouse button on the left
	/// or right half of the screen, shifts it from the target's previous x by turnSpeed ×
	/// fixedDeltaTime per physics step; turnSpeed 10 at 0.02 s moves it 0.2. With no input it keeps
	/// its previous x. A held mouse button decides before the keys, and a press exactly at the
	/// centre column falls back to the keys. The result is clamped to 16–25.5 and then snapped to
	/// the track.
	/// </summary>
	void MouseControl()
	{
		if(car != null)
		{
			Vector3 position = car.transform.position;
			
			position.z += 15f;
			position.x = waypoint2.transform.position.x;

			if(Input.GetKey(KeyCode.A))
				position.x = waypoint2.transform.position.x - turnSpeed * Time.fixedDeltaTime;
			else if(Input.GetKey(KeyCode.D))
				position.x = waypoint2.transform.position.x + turnSpeed * Time.fixedDeltaTime;

			if(Input.GetMouseButton(0))
			{
				if(Input.mousePosition.x < Screen.width / 2 || Input.GetKey(KeyCode.A))
					position.x = waypoint2.transform.position.x - turnSpeed * Time.fixedDeltaTime;
				else if(Input.mousePosition.x > Screen.width / 2 || Input.GetKey(KeyCode.D))
					position.x = waypoint2.transform.position.x + turnSpeed * Time.fixedDeltaTime;
			}

			if(position.x < 16f)
			{
                position.x = 16f;
            }
            else if (position.x > 25.5f)
            {
                position.x = 25.5f;
            }

            Ray r = new Ray(position + Vector3.up * 5f, Vector3.down);
			RaycastHit hit;
			if(Physics.Raycast(r, out hit, 20f, layerTrack))
				position.y = hit.point.y;

			waypoint2.transform.position = position;

			// In debug mode the finish point follows 300 units beyond the steering target.
			if(isDebug)
                finishPoint.transform.position = new Vector3(waypoint2.transform.position.x, waypoint2.transform.position.y, waypoint2.transform.position.z + 300f);	
		} 
	}
	
	/// <summary>
	/// Resets the score and per-run flags and destroys the car; once a new clone of the racer
	/// exists, Update picks it up and records its start pose.
	/// </summary>
	public void Respawn()
	{
		GetComponent<Score>().ResetScore();
		LastCollidedObject = null;
		DestroyCar();
		currentTime = 0;
		willExplode = false;
		
		waypoint2.transform.position = new Vector3(trackCenter, waypoint2.transform.position.y, waypoint2.transform.position.z); 
		MouseControl();
	}
	
	public void DestroyCar()
	{
		if(car != null)
			Destroy(car.gameObject);
	}
	
	/// <summary>
	/// Fetches a respawn transform from RoadTileManager the first time one is needed. The car
	/// explodes instead of respawning when it is within 10 units of the last hit object, tilted
	/// more than 60° from upright (dot of up vectors below 0.5), or smoking. Otherwise the AI
	/// restores it at the respawn point and movement is re-enabled.
	/// </summary>
	void RecoverCar()
	{
		if(car != null && car.GetComponent<CarRespawner>().enabled)
		{
			if(car.GetComponent<CarRespawner>().carRespawnPosition == null)
				car.GetComponent<CarRespawner>().carRespawnPosition = RoadTileManager.Instance.GetRespawnTransform();

			if((LastCollidedObject != null && Vector3.Distance(car.transform.position, LastCollidedObject.transform.position) < 10f) || Vector3.Dot(car.transform.up, Vector3.up) < 0.5f || willExplode)
			{
				CollidedWithObstacle();
				return;
			}
			else
			{
				car.GetComponent<RacingGameKit.Racers.RGK_Racer_Basic_AI>().RecoverCar(car.GetComponent<CarRespawner>().carRespawnPosition, 5.0f);
				EnableCarMovement(true);
			}
		}
		
		waypoint2.transform.position = new Vector3(trackCenter, waypoint2.transform.position.y, waypoint2.transform.position.z + 300f); 
		MouseControl();
	}

	public void EmitSmokeParticles()
	{
		willExplode = true;
		
		car.GetComponent<CarRespawner>().EmitSmokeParticles();
	}

	public void ShakeCameraOnHitObstacle()
	{

		iTween.ShakePosition(Camera.main.gameObject, hitObstacleCameraShakeAmount, hitObstacleCameraShakeDuration);
	}

	/// <summary>
	/// CarRespawner's enabled flag works as a one-shot guard: it is cleared first, so repeated hits
	/// explode the car and end the game only once. The screenshot at 0.3 s is taken before EndGame
	/// destroys the car at 1.0 s.
	/// </summary>
	public void CollidedWithObstacle()
	{
		if(car.GetComponent<CarRespawner>().enabled)
		{

		
			car.GetComponent<CarRespawner>().enabled = false;
			car.GetComponent<CarRespawner>().Explode();
			Invoke("TakeScreenshot", 0.3f);
			Singleton<UnityAnalyticsIntegration>.Instance.LosingReason(true, Singleton<RoadTileManager>.Instance.CurrentTile.TileId, PlayerStatus.IsDeathModeEnabled());
			Invoke("EndGame", 1.0f);
		}
	}

	void TakeScreenshot()
	{
		Singleton<ScreenshotManager>.Instance.CaptureScreenshot();
	}

	/// <summary>
	/// Clears per-run state, destroys the car, switches to the between-games screen and reports the
	/// run; the reported distance is the last value Update scored.
	/// </summary>
	public void EndGame()
	{
		LastCollidedObject = null;
		willExplode = false;
		currentTime = 0;
		
		Destroy(car.gameObject);
		Singleton<ScreensManager>.Instance.ChangeScreen(ScreensManager.ScreenIndex.INTER_GAME_SCREEN);


		Singleton<UnityAnalyticsIntegration>.Instance.DistancePerRun(CurrentDistance, PlayerStatus.IsDeathModeEnabled());
		Singleton<UnityAnalyticsIntegration>.Instance.CollectedCoinsPerRun(RunStatus.CollectedCoins, PlayerStatus.IsDeathModeEnabled());
		Singleton<UnityAnalyticsIntegration>.Instance.CrossersHitPerRun(RunStatus.CrossersHit, PlayerStatus.IsDeathModeEnabled());
		Singleton<UnityAnalyticsIntegration>.Instance.TotalCoinsPerRun(RunStatus.TotalCoins, PlayerStatus.IsDeathModeEnabled());
	}

	/// <summary>
	/// Does nothing without a car; wheels destroyed since they were cached are skipped.
	/// </summary>
	private void EnableCarMovement(bool enable)
	{
		if(car == null) return;

		car.GetComponent<RGKCar.RGKCar_Engine>().enabled = enable;
		
		// Wheels are cached once per car; finding a new car clears the cache.
		if(wheels == null)
			wheels = new List<RGKCar.RGKCar_Wheel>(car.GetComponentsInChildren<RGKCar.RGKCar_Wheel>());

		foreach(RGKCar.RGKCar_Wheel wheel in wheels)
			if(wheel != null)
				wheel.enabled = enable;
	}

	/// <summary>
	/// Unlocks the engine and wheels, then starts the race through RaceManager, which must already
	/// be assigned.
	/// </summary>
	public void StartRace()
	{	
		EnableCarMovement(true);
		RaceManager.StartRace();
	}

	/// <summary>
	/// Stopping the camera also freezes score updates in Update, since both read
	/// shouldCameraFollow.
	/// </summary>
	public void StopCamera()
	{
		shouldCameraFollow = false;
		camera.GetComponent<Race_Camera>().enabled = shouldCameraFollow;
	}

	public void ResumeCamera()
	{
		shouldCameraFollow = true;
		camera.GetComponent<Race_Camera>().enabled = shouldCameraFollow;
	}
}
