using UnityEngine;

/// <summary>
/// Gives access to the scene's one T: the cached instance while it is alive, else the active T
/// found in the scene, else a new object holding a new T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a new scene's T is found again.
			if(instance == null)
			{
				instance = FindObjectOfType<T>();

				if(instance == null)
				{
					GameObject singletonObject = new GameObject(typeof(T).Name);
					instance = singletonObject.AddComponent<T>();
				}
			}

			return instance;
		}
	}
}
