// Stand-in for the audio toolkit (a sound playing kit): one playing sound, on an object with an AudioSource.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	[SerializeField]
	private float _pitch = 1f;

	public float pitch
	{
		get { return _pitch; }
		set
		{
			_pitch = value;
			AudioSource source = GetComponent<AudioSource>();
			if(source != null)
				source.pitch = value;
		}
	}

	public void Stop()
	{
		AudioSource source = GetComponent<AudioSource>();
		if(source != null)
			source.Stop();
	}
}
