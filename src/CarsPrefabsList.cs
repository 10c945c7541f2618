/*
 * Scene-wide singleton exposing the inspector-assigned car prefabs; callers get the list itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class CarsPrefabsList : Singleton<CarsPrefabsList> 
{
	[SerializeField]
	private List<GameObject> carsPrefabs;

	public List<GameObject> CarsPrefabs
	{
		get
		{
			return carsPrefabs;
		}
	}
}
