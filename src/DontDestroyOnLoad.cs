using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
	/// <summary>
	/// Unity keeps only root objects across scene loads, so this object should have no parent.
	/// </summary>
	private void Start()
	{
		//prevents deletion of object when loading levels
		DontDestroyOnLoad(gameObject);
	}
}
