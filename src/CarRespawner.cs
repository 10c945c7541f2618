/*
 * Drives the car's loss effects: Awake gathers every direct child of the "Wheels" child, and
 * OnTriggerEnter reacts once to a collider whose object name contains "Water". On that contact it
 * plays a splash, reports the loss, stops the camera, and schedules TakeScreenshot after 0.1 s and
 * Respawn after 1.5 s. Respawn stops the engine sound and ends the game through the drive manager.
 * Explode stops the sound and launches the collected wheels as loose physics bodies, then triggers
 * each exploder; Crosser calls EmitCoinParticles when it is hit.
 */
using UnityEngine;
using RacingGameKit.RGKCar;
using System.Collections.Generic;
using DeadZoneKit;

public class CarRespawner : MonoBehaviour {

	[SerializeField]
	private List<ExploderObject> exploders;
	[SerializeField]
	private float minWheelsExplosionForce = 1f;
	[SerializeField]
	private float maxWheelsExplosionForce = 10f;
	[SerializeField]
	private ParticleSystem waterParticlesEmitter;
	[SerializeField]
	private ParticleSystem smokeParticlesEmitter;
	[SerializeField]
	private ParticleSystem coinLeftParticlesEmitter;
	[SerializeField]
	private ParticleSystem coinRightParticlesEmitter;

	[HideInInspector]
	public Transform carRespawnPosition;
	/// <summary>
	/// Filled in Awake from the children of "Wheels"; Explode turns each entry into a free
	/// rigidbody.
	/// </summary>
	private List<GameObject> wheels;
	private CarSound carSound;
	/// <summary>
	/// Latches on the first water contact, so later triggers cannot schedule Respawn a second time.
	/// </summary>
	private bool fellIntoWater;

	// Use this for initialization
	void Awake() {
		GameObject wheelsAndTrailers = transform.FindChild("Wheels").gameObject;
		
		wheels = new List<GameObject>();
		for (int i = 0; i < wheelsAndTrailers.transform.childCount; i++) {
			wheels.Add(wheelsAndTrailers.transform.GetChild(i).gameObject);
		}
		
		carSound = GetComponent<CarSound>();
		fellIntoWater = false;
	}

	void OnTriggerEnter(Collider collider) {
		// Matching is by name substring, so any collider whose object name contains "Water"
		// counts.
		if (collider.gameObject.name.Contains("Water") && !fellIntoWater) {
			fellIntoWater = true;
			AudioController.Play("WaterSplash");
            Singleton<UnityAnalyticsIntegration>.Instance.LosingReason(false, Singleton<RoadTileManager>.Instance.CurrentTile.TileId, PlayerStatus.IsDeathModeEnabled());


            // Invoke finds Respawn by name, so renaming that method stops the respawn without a
            // compile error.
            Invoke("Respawn", 1.5f);
            Singleton<GameManager>.Instance.DriveManager.StopCamera();

            // Detaching keeps the splash where the car hit the water instead of following the car;
            // OnDestroy removes it because it no longer goes with the car.
            waterParticlesEmitter.transform.parent = null;
            waterParticlesEmitter.transform.forward = Vector3.up;
            Vector3 waterParticlesLastPosition = waterParticlesEmitter.transform.position;
            // Keeps the emitter's x and z but drops it to the water collider's height.
            waterParticlesLastPosition.y = collider.transform.position.y;
            waterParticlesEmitter.transform.position = waterParticlesLastPosition;

            waterParticlesEmitter.Play();
            Invoke("TakeScreenshot", 0.1f);
		}
	}

    public void TakeScreenshot() {
        Singleton<ScreenshotManager>.Instance.CaptureScreenshot();
    }

	public void EmitSmokeParticles() {
		// The guard stops the shake and smoke from restarting while a burst is still playing.
		if (!smokeParticlesEmitter.isPlaying) {
			Singleton<DriveManager>.Instance.ShakeCameraOnHitObstacle();
			smokeParticlesEmitter.Play();
		}
	}


	public void EmitCoinParticles() {
		if(!coinRightParticlesEmitter.isPlaying)
			coinRightParticlesEmitter.Play();
		if(!coinLeftParticlesEmitter.isPlaying)
			coinLeftParticlesEmitter.Play();
	}

	private void Respawn() {
		carSound.StopSound();
		Singleton<GameManager>.Instance.DriveManager.EndGame();
	}

    public void Explode() {

        carSound.StopSound();

        AudioObject sound = AudioController.Play("ExplosionSound");
        if(sound)
            sound.GetComponent<AudioSource>().spatialBlend = 0.5f;

		foreach(GameObject wheel in wheels) {
			if(wheel.GetComponent<RGKCar_Wheel>() != null)
				Destroy(wheel.GetComponent<RGKCar_Wheel>());
			
            // A wheel left of the car's local origin is pushed left, others right, and adding up
            // tilts it upward, e.g. (-1, 1, 0) scaled by a random impulse between the min and max
            // force.
            Vector3 forceDirection = wheel.transform.localPosition.x < 0 ? Vector3.left : Vector3.right;
			forceDirection += Vector3.up;

			// The wheel controller is removed first, so the added rigidbody and enabled collider
			// alone move the wheel.
			wheel.AddComponent<Rigidbody>();
			wheel.GetComponent<Collider>().enabled = true;
			wheel.GetComponent<Rigidbody>().AddForce(forceDirection * Random.RandomRange(minWheelsExplosionForce, maxWheelsExplosionForce), ForceMode.Impulse);

			wheel.layer = LayerMask.NameToLayer("IGNORE");
		}

		foreach(ExploderObject exploder in exploders) {
			exploder.Explode();
		}
	}

	public void OnDestroy() {
		// Destroys the emitter only once the water trigger has detached it; otherwise it is still
		// a child and goes with the car.
		if (waterParticlesEmitter && waterParticlesEmitter.gameObject && waterParticlesEmitter.transform.parent == null) {
			Destroy(waterParticlesEmitter.gameObject);
		}
	}
}
