/*
 * Builds a car id to crosser id lookup from the inspector list in Awake, and GetCrossersForCar
 * turns a car's ids into prefabs through CrossersPrefabsList. Dictionary.Add throws if the list
 * holds the same car id twice.
 */
using UnityEngine;
using System.Collections.Generic;
using DeadZoneKit;

public class CrossersPerCar : Singleton<CrossersPerCar> {

	[System.Serializable]
	public class CrossersPerCarId{
		public CarId carId;
		public List<CrosserId> crossersIds;
	}

	[SerializeField]
	private List<CrossersPerCarId> crossersPerCar;

	private Dictionary<CarId, List<CrosserId>> crossersPerCarDictionary;

	void Awake() {
		crossersPerCarDictionary = new Dictionary<CarId, List<CrosserId>>();

		foreach(CrossersPerCarId crossersPerCarId in crossersPerCar) {
			crossersPerCarDictionary.Add(crossersPerCarId.carId, crossersPerCarId.crossersIds);
		}
	}


	/// <summary>
	/// Returns null for a car id that has no entry in the list.
	/// </summary>
	private List<CrosserId> GetCrossersIdsForCar(CarId id) {
		if(crossersPerCarDictionary.ContainsKey(id)) {
			return crossersPerCarDictionary[id];
		}else{
			return null;
		}
	}



	public List<GameObject> GetCrossersForCar(CarId id) {
		return Singleton<CrossersPrefabsList>.Instance.GetCrossers(GetCrossersIdsForCar(id).ToArray());
	}

}
