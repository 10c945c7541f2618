/*
 * Maps crosser ids to prefabs. Awake builds a dictionary from the inspector pairs, and
 * Dictionary.Add throws on a repeated id. GetCrossers returns every prefab when the first id is
 * ALL. When the first id is ALL_EXCEPT_SPECIALS it returns all but the three specials removed
 * below. Otherwise it returns the prefab for each given id, in order.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossersPrefabsList : Singleton<CrossersPrefabsList> 
{
	[System.Serializable]
	public class IdCrosserPair
	{
		public CrosserId id;
		public GameObject crosserPrefab;
	}
	[SerializeField]
	private List<IdCrosserPair> crossersPrefabs;

	Dictionary<CrosserId, GameObject> crossersPrefabsDictionary;
	
	private void Awake()
	{
		crossersPrefabsDictionary = new Dictionary<CrosserId, GameObject>();

		foreach(IdCrosserPair pair in crossersPrefabs)
		{
			crossersPrefabsDictionary.Add(pair.id, pair.crosserPrefab);
		}
	}

	public List<GameObject> GetCrossers(params CrosserId[] ids)
	{
		// Only the first id can select a wildcard; a call with no ids throws on ids[0].
		if(ids[0] == CrosserId.ALL)
		{
			return new List<GameObject>(crossersPrefabsDictionary.Values);
		}
		else if(ids[0] == CrosserId.ALL_EXCEPT_SPECIALS)
		{
			List<CrosserId> allIds = new List<CrosserId>(crossersPrefabsDictionary.Keys);
			allIds.Remove(CrosserId.BROWN_COW);
			allIds.Remove(CrosserId.DINOSSAUR_GREEN);
			allIds.Remove(CrosserId.GHOST_WHITE);

			List<GameObject> returnList = new List<GameObject>();
			foreach(CrosserId id in allIds)
			{
				returnList.Add(crossersPrefabsDictionary[id]);
			}

			return returnList;
		}

		List<GameObject> list = new List<GameObject>();

		foreach(CrosserId id in ids)
		{
			// Wildcards in later positions are skipped, so (A, ALL, B) yields the prefabs of A and
			// B. An id with no mapping throws KeyNotFoundException.
			if(id == CrosserId.ALL || id == CrosserId.ALL_EXCEPT_SPECIALS)
				continue;
			
			list.Add(crossersPrefabsDictionary[id]);
		}

		return list; 
	}
}
