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
		return PlayerPrefs.GetInt(GameConstants.COINS_SAVE_NAME, 0);
	}

	public static void IncreaseCoins(int amount)
	{
		PlayerPrefs.SetInt(GameConstants.COINS_SAVE_NAME, GetCoins() + amount);
	}

	public static void DecreaseCoins(int amount)
	{
		PlayerPrefs.SetInt(GameConstants.COINS_SAVE_NAME, GetCoins() - amount);
	}
	#endregion

	#region SCORE
	public static int GetHiScore()
	{
		return PlayerPrefs.GetInt(GameConstants.SCORE_SAVE_NAME, 0);
	}

	public static void SetHiScore(int score)
	{
		PlayerPrefs.SetInt(GameConstants.SCORE_SAVE_NAME, score);
	}

	/// <summary>
	/// Keeps the current best as the last one; call it before SetHiScore stores a new best.
	/// </summary>
	public static void SetLastHiScore()
	{
		PlayerPrefs.SetInt(GameConstants.LAST_SCORE_SAVE_NAME, GetHiScore());
	}

	public static int GetLastHiScore()
	{
		return PlayerPrefs.GetInt(GameConstants.LAST_SCORE_SAVE_NAME, 0);
	}
	#endregion

	#region OPTIONS
	public static bool IsSFXEnabled()
	{
		return PlayerPrefs.GetInt(GameConstants.SFX_STATE_SAVE_NAME, 1) == 1;
	}

	public static bool IsDeathModeEnabled()
	{
		return PlayerPrefs.GetInt(GameConstants.DEATH_MODE_SAVE_NAME, 0) == 1;
	}
	#endregion

	#region CARS
	public static CarId GetLastPlayedCar()
	{
		return (CarId)PlayerPrefs.GetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, 0);
	}

	public static void SaveLastPlayedCar(int carId)
	{
		PlayerPrefs.SetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, carId);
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
		PlayerPrefs.SetInt(GameConstants.GOT_NEW_CAR_SAVE_NAME, gotNewCar ? 1 : 0);
	}

	public static bool GotNewCar()
	{
		return PlayerPrefs.GetInt(GameConstants.GOT_NEW_CAR_SAVE_NAME, 0) == 1;
	}
	#endregion

	#region RATE_ME
	public static int RateMePopupDisplayedTimes()
	{
		return PlayerPrefs.GetInt(GameConstants.RATE_ME_POPUP_DISPLAYED_TIMES, 0);
	}

	public static void IncreaseNumberOfRateMePopupShownTimes()
	{
		PlayerPrefs.SetInt(GameConstants.RATE_ME_POPUP_DISPLAYED_TIMES, RateMePopupDisplayedTimes() + 1);
	}

	public static void SetIfShouldShowRateMePopup(bool shouldShow)
	{
		PlayerPrefs.SetInt(GameConstants.SHOULD_SHOW_RATE_ME_POPUP, shouldShow ? 1 : 0);
	}

	public static bool ShouldShowRateMePopup()
	{
		return PlayerPrefs.GetInt(GameConstants.SHOULD_SHOW_RATE_ME_POPUP, 1) == 1;
	}
	#endregion

	#region TIMES
	public static void SaveLastReplayPopupTime()
	{
		PlayerPrefs.SetString(GameConstants.LAST_REPLAY_POPUP_TIME, DateTime.Now.ToString("o"));
	}

	/// <summary>
	/// Milliseconds since 1970 (UTC) of the last prize, or "0" when none was given.
	/// </summary>
	public static string GetLastPrizeTime()
	{
		return PlayerPrefs.GetString(GameConstants.LAST_PRIZE_TIME_MS, "0");
	}

	/// <summary>
	/// The time the next prize is available, readable by DateTime.Parse, or "0" when unset.
	/// </summary>
	public static string GetNextPrizeTime()
	{
		return PlayerPrefs.GetString(GameConstants.NEXT_PRIZE_TIME_MS, "0");
	}

	public static void SavePrizeTimes(DateTime now, DateTime next)
	{
		PlayerPrefs.SetString(GameConstants.LAST_PRIZE_TIME_MS, new DateTimeOffset(now).ToUnixTimeMilliseconds().ToString());
		PlayerPrefs.SetString(GameConstants.NEXT_PRIZE_TIME_MS, next.ToString("o"));
	}
	#endregion

	#region PREFS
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
		PlayerPrefs.SetString(key, string.Join(",", list));
	}
	#endregion
}
