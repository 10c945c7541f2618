using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress, kept in PlayerPrefs under GameConstants' keys. Lists are stored as
/// comma-separated ids and returned as fresh copies the caller may change.
/// </summary>
public static class PlayerStatus
{
	#region COINS
	public static int GetCoins()
	{
		return GetInt(GameConstants.COINS_SAVE_NAME, 0);
	}

	public static void IncreaseCoins(int amount)
	{
		SetInt(GameConstants.COINS_SAVE_NAME, GetCoins() + amount);
	}

	public static void DecreaseCoins(int amount)
	{
		SetInt(GameConstants.COINS_SAVE_NAME, GetCoins() - amount);
	}
	#endregion

	#region SCORE
	public static int GetHiScore()
	{
		return GetInt(GameConstants.SCORE_SAVE_NAME, 0);
	}

	public static void SetHiScore(int score)
	{
		SetInt(GameConstants.SCORE_SAVE_NAME, score);
	}

	/// <summary>
	/// Keeps the current best as the last one; call it before SetHiScore stores a new best.
	/// </summary>
	public static void SetLastHiScore()
	{
		SetInt(GameConstants.LAST_SCORE_SAVE_NAME, GetHiScore());
	}

	public static int GetLastHiScore()
	{
		return GetInt(GameConstants.LAST_SCORE_SAVE_NAME, 0);
	}
	#endregion

	#region OPTIONS
	public static bool IsSFXEnabled()
	{
		return GetInt(GameConstants.SFX_STATE_SAVE_NAME, 1) == 1;
	}

	public static bool IsDeathModeEnabled()
	{
		return GetInt(GameConstants.DEATH_MODE_SAVE_NAME, 0) == 1;
	}
	#endregion

	#region CARS
	public static CarId GetLastPlayedCar()
	{
		return (CarId)GetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, 0);
	}

	public static void SaveLastPlayedCar(int carId)
	{
		SetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, carId);
	}

	/// <summary>
	/// Car 0 is owned from the start.
	/// </summary>
	public static List<int> GetPurchasedCarsIds()
	{
		return GetIntList(GameConstants.PURCHASED_CARS_LIST, new List<int> { 0 });
	}

	public static void SavePurchasedCarId(int carId)
	{
		List<int> purchasedCarsIds = GetPurchasedCarsIds();
		if(!purchasedCarsIds.Contains(carId))
		{
			purchasedCarsIds.Add(carId);
			SetIntList(GameConstants.PURCHASED_CARS_LIST, purchasedCarsIds);
		}
	}

	/// <summary>
	/// Every car is unlocked unless a list was saved; nothing in the game locks one.
	/// </summary>
	public static List<int> GetUnlockedCarsIds()
	{
		List<int> allCarsIds = new List<int>();
		foreach(CarId id in Enum.GetValues(typeof(CarId)))
		{
			if((int)id >= 0)
			{
				allCarsIds.Add((int)id);
			}
		}
		return GetIntList(GameConstants.UNLOCKED_CARS_LIST, allCarsIds);
	}

	public static void SetGotNewCar(bool gotNewCar)
	{
		SetInt(GameConstants.GOT_NEW_CAR_SAVE_NAME, gotNewCar ? 1 : 0);
	}

	public static bool GotNewCar()
	{
		return GetInt(GameConstants.GOT_NEW_CAR_SAVE_NAME, 0) == 1;
	}
	#endregion

	#region RATE_ME
	public static int RateMePopupDisplayedTimes()
	{
		return GetInt(GameConstants.RATE_ME_POPUP_DISPLAYED_TIMES, 0);
	}

	public static void IncreaseNumberOfRateMePopupShownTimes()
	{
		SetInt(GameConstants.RATE_ME_POPUP_DISPLAYED_TIMES, RateMePopupDisplayedTimes() + 1);
	}

	public static void SetIfShouldShowRateMePopup(bool shouldShow)
	{
		SetInt(GameConstants.SHOULD_SHOW_RATE_ME_POPUP, shouldShow ? 1 : 0);
	}

	public static bool ShouldShowRateMePopup()
	{
		return GetInt(GameConstants.SHOULD_SHOW_RATE_ME_POPUP, 1) == 1;
	}
	#endregion

	#region TIMES
	public static void SaveLastReplayPopupTime()
	{
		SetString(GameConstants.LAST_REPLAY_POPUP_TIME, DateTime.Now.ToString("o"));
	}

	/// <summary>
	/// Milliseconds since 1970 (UTC) of the last prize, or "0" when none was given.
	/// </summary>
	public static string GetLastPrizeTime()
	{
		return GetString(GameConstants.LAST_PRIZE_TIME_MS, "0");
	}

	/// <summary>
	/// The time the next prize is available, readable by DateTime.Parse, or "0" when unset.
	/// </summary>
	public static string GetNextPrizeTime()
	{
		return GetString(GameConstants.NEXT_PRIZE_TIME_MS, "0");
	}

	public static void SavePrizeTimes(DateTime now, DateTime next)
	{
		SetString(GameConstants.LAST_PRIZE_TIME_MS, new DateTimeOffset(now).ToUnixTimeMilliseconds().ToString());
		SetString(GameConstants.NEXT_PRIZE_TIME_MS, next.ToString("o"));
	}
	#endregion

	#region PREFS
	private static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultValue;
	}

	private static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	private static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
	}

	private static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	private static List<int> GetIntList(string key, List<int> defaultValue)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}

		List<int> list = new List<int>();
		foreach(string id in PlayerPrefs.GetString(key).Split(','))
		{
			int value;
			if(int.TryParse(id, out value))
			{
				list.Add(value);
			}
		}
		return list;
	}

	private static void SetIntList(string key, List<int> list)
	{
		SetString(key, string.Join(",", list));
	}
	#endregion
}
