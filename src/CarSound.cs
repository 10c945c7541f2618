/*
 * Starts the "EngineSound" clip in Start and, each frame while both the engine and the audio
 * object exist, sets its pitch from the engine speed. StopSound stops and destroys the audio
 * object; CarRespawner calls it on respawn and explosion.
 */
using UnityEngine;
using RacingGameKit.RGKCar;

public class CarSound : MonoBehaviour {

	[SerializeField]
	private RGKCar_Engine engine;
	[SerializeField]
	private float minVelocity;
	[SerializeField]
	private float maxVelocity;
	[SerializeField]
	private float initialPitch = -1.0f;
	[SerializeField]
	private float finalPitch = 1.0f;
	private float currentPitch;
	private float pitchIncrement;

	private AudioObject audioObject;

	// Use this for initialization
	void Start () {
        audioObject = AudioController.Play("EngineSound");
        if (audioObject)
            audioObject.GetComponent<AudioSource>().spatialBlend = 0.7f;
		currentPitch = initialPitch;
		pitchIncrement = (finalPitch-initialPitch)/(maxVelocity - minVelocity);
	}

	void Update() {
		
		if(engine != null && audioObject != null) {
			// Pitch is initialPitch at 0 km/h and finalPitch at maxVelocity; with defaults -1 and
			// 1 and maxVelocity 100, 50 km/h gives -1 + 2 * 0.5 = 0, and higher speeds go past
			// finalPitch.
			currentPitch = initialPitch + (finalPitch-initialPitch) * (engine.SpeedAsKM/maxVelocity);
			audioObject.pitch = currentPitch;
		}
	}

	public void StopSound() {
		if(audioObject != null) {
			audioObject.Stop();
			DestroyObject(audioObject);
		}
	}
}
