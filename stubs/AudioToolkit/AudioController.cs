// Stand-in for the audio toolkit (a sound playing kit): plays sounds by name, here printed instead of heard.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	// Names of the sounds played, oldest first (the tests read and clear it).
	public static List<string> Played = new List<string>();

	public static Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();

	public static AudioObject Play(string name)
	{
		GameObject go = new GameObject("AudioObject " + name);
		go.AddComponent<AudioSource>();
		AudioObject audioObject = go.AddComponent<AudioObject>();

		Console.WriteLine("[sound] " + name);
		Played.Add(name);
		return audioObject;
	}

	public static AudioObject Play(string name, Vector3 position, Transform parent)
	{
		AudioObject audioObject = Play(name);
		audioObject.transform.position = position;
		if(parent != null)
			audioObject.transform.parent = parent;
		return audioObject;
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		CategoryVolumes[category] = volume;
	}

	/// <summary>
	/// 1 for a category never set.
	/// </summary>
	public static float GetCategoryVolume(string category)
	{
		float volume;
		return CategoryVolumes.TryGetValue(category, out volume) ? volume : 1f;
	}
}
