using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends the game's custom analytics events; each event is named after its method and carries
/// the method's arguments, keyed by parameter name.
/// </summary>
public class UnityAnalyticsIntegration : Singleton<UnityAnalyticsIntegration>
{
	public void CarUsedPerRun(CarId carId)
	{
		SendEvent("CarUsedPerRun", "carId", carId.ToString());
	}

	/// <summary>
	/// hitObstacle is false when the car fell into the water.
	/// </summary>
	public void LosingReason(bool hitObstacle, int tileId, bool deathMode)
	{
		SendEvent("LosingReason", "hitObstacle", hitObstacle, "tileId", tileId, "deathMode", deathMode);
	}

	public void DistancePerRun(int distance, bool deathMode)
	{
		SendEvent("DistancePerRun", "distance", distance, "deathMode", deathMode);
	}

	public void CollectedCoinsPerRun(int coins, bool deathMode)
	{
		SendEvent("CollectedCoinsPerRun", "coins", coins, "deathMode", deathMode);
	}

	public void CrossersHitPerRun(int crossersHit, bool deathMode)
	{
		SendEvent("CrossersHitPerRun", "crossersHit", crossersHit, "deathMode", deathMode);
	}

	public void TotalCoinsPerRun(int coins, bool deathMode)
	{
		SendEvent("TotalCoinsPerRun", "coins", coins, "deathMode", deathMode);
	}

	public void SharedGainedCar(CarId carId)
	{
		SendEvent("SharedGainedCar", "carId", carId.ToString());
	}

	/// <summary>
	/// toWhatsapp is true for the WhatsApp share button.
	/// </summary>
	public void SharedScore(bool toWhatsapp)
	{
		SendEvent("SharedScore", "toWhatsapp", toWhatsapp);
	}

	public void CarCollected(CarId carId, bool isNew)
	{
		SendEvent("CarCollected", "carId", carId.ToString(), "isNew", isNew);
	}

	/// <summary>
	/// keysAndValues alternates parameter names and their values.
	/// </summary>
	private void SendEvent(string eventName, params object[] keysAndValues)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		for(int i = 0; i + 1 < keysAndValues.Length; i += 2)
		{
			data[(string)keysAndValues[i]] = keysAndValues[i + 1];
		}
		Analytics.CustomEvent(eventName, data);
	}
}
