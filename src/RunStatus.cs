/*
 * Holds per-run counters in static fields, shared by every instance, until Reset zeroes them at
 * the start of a run.
 */
using UnityEngine;

public class RunStatus : MonoBehaviour
{
	private static int collectedCoins;
	private static int crossersHit;
	private static int totalCoins;

    public static bool BrokeHiScore { get; set; }

    public static void Reset()
	{
		collectedCoins = 0;
		crossersHit = 0;
		totalCoins = 0;
	    BrokeHiScore = false;
	}
	
	public static void IncreaseCollectedCoins()
	{
		collectedCoins++;
	}
	
	public static void IncreaseCrossersHit()
	{
		crossersHit++;
	}
	
	/// <summary>
	/// A negative argument lowers the total, since the value is added as given.
	/// </summary>
	public static void IncreaseTotalCoins(int coins = 1)
	{
		totalCoins += coins;
	}
	
	/// <summary>
	/// Read-only views, so counts change only through the increase methods or Reset.
	/// </summary>
	public static int CollectedCoins
	{
		get
		{
			return collectedCoins;
		}
	}
	
	public static int CrossersHit
	{
		get
		{
			return crossersHit;
		}
	}
	
	public static int TotalCoins
	{
		get
		{
			return totalCoins;
		}
	}
}
