/*
 * Covers the prize-machine draw, the replay-share popup, the three-door gift popup and reminder
 * scheduling. Each class seeds PlayerPrefs in Prepare or at the start of the test, drives the
 * popup with host commands, and then checks saved coins, cars and times, analytics through Sent,
 * and the share and notification stubs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PrizeMachineTests : GameTest
{
	/// <summary>
	/// 250 coins pays for two 100-coin draws and leaves 50, which is below the price.
	/// </summary>
	protected override void Prepare() { PlayerPrefs.SetInt(GameConstants.COINS_SAVE_NAME, 250); }

	[Fact]
	public void ADrawSpendsCoinsAndGivesANewOrOwnedCar()
	{
		host.Run("popup PRIZE_POPUP");
		Assert.Equal("100 coins", Text("SortCarButton/PriceLabel"));
		host.Run("tap SortCarButton");
		Assert.Equal(150, PlayerStatus.GetCoins());
		GarageItem car = Find("PrizePosition").GetComponentInChildren<GarageItem>(true);
		Assert.NotEqual("RedCarDisplay(Clone)", car.name);
		// The status label appears only when the draw animation ends, about 2.1 s after the tap.
		Assert.Null(GameObject.Find("StatusLabel"));
		host.Run("wait 2.1");
		Assert.Equal("New car!", Text("StatusLabel"));
		// Two purchased cars means the starting car plus the new one.
		Assert.Equal(2, PlayerStatus.GetPurchasedCarsIds().Count);
		Assert.True(Sent("CarCollected"));
		Assert.True(Find("TryAgainButton").GetComponent<Collider>().enabled);

		host.Run("send PrizePopup OnClickShare");
		Assert.Contains(car.CarName, AndroidShare.LastText);

		host.Run("tap TryAgainButton");
		host.Run("tap SortCarButton");
		host.Run("wait 2.1");
		// After the second draw 50 coins remain, under the 100 price, so the retry price turns
		// gray, its collider is off, and the host refuses to tap it.
		Assert.Equal(50, PlayerStatus.GetCoins());
		Assert.Equal(Color.gray, Find("TryAgainButton/PriceLabel").GetComponent<tk2dTextMesh>().color);
		Assert.False(Find("TryAgainButton").GetComponent<Collider>().enabled);
		Assert.Contains("no enabled collider", Assert.Throws<ArgumentException>(() => host.Run("tap TryAgainButton")).Message);

		// Continue starts a run with the won car, whose clone is named after its CarName.
		string won = Find("PrizePosition").GetComponentInChildren<GarageItem>().CarName;
		host.Run("tap ContinueButton");
		host.Run("wait 1");
		Assert.Equal(won + "(Clone)", Car.name);
	}

	[Fact]
	public void WithOnlyCar0UnlockedNothingIsDrawnAndNoCoinsAreTaken()
	{
		// With only car 0 unlocked, the tap draws nothing, keeps all 250 coins and leaves the
		// button in place.
		PlayerPrefs.SetString(GameConstants.UNLOCKED_CARS_LIST, "0");
		host.Run("popup PRIZE_POPUP");
		host.Run("tap SortCarButton");
		Assert.Equal(250, PlayerStatus.GetCoins());
		Assert.True(Find("SortCarButton").activeSelf);
	}

	[Fact]
	public void ACarAlreadyOwnedIsTryAgain()
	{
		// Owning cars 1 and 2 as well makes this draw land on an owned car, so no new car is
		// recorded.
		PlayerStatus.SavePurchasedCarId(1);
		PlayerStatus.SavePurchasedCarId(2);
		host.Run("popup PRIZE_POPUP");
		host.Run("tap SortCarButton");
		host.Run("wait 2.1");
		Assert.Equal("Try again", Text("StatusLabel"));
		Assert.False(PlayerStatus.GotNewCar());
	}
}

public class ReplayTests : GameTest
{
	[Fact]
	public void TheRunsScreenshotIsSharedAsAPngWithTheDistance()
	{
		StartRun(6);
		host.Run("hit water");
		host.Run("wait 2");
		host.Run("popup WATCH_REPLAY_POPUP");
		// The thumbnail shows the very texture instance captured when the run ended.
		Assert.Same(ScreenshotManager.Instance.CurrentScreenshot, Find("Thumbnail").GetComponent<Renderer>().material.mainTexture);
		Assert.True(PlayerPrefs.HasKey(GameConstants.LAST_REPLAY_POPUP_TIME));
		Assert.Null(GameObject.Find("WhatsappShareButton"));
		host.Run("tap ShareButton");
		Assert.Equal("image", AndroidShare.LastKind);
		// The share text begins with SHARE_SCORE_TEXT with {0} replaced by the run's distance, and
		// also carries the iOS link.
		Assert.StartsWith(StringTable.GetText("SHARE_SCORE_TEXT").Replace("{0}", DriveManager.Instance.CurrentDistance.ToString()), AndroidShare.LastText);
		Assert.Contains(StringTable.GetText("SHARE_IOS_LINK"), AndroidShare.LastText);
		// Checks the first four bytes of the image file written for sharing.
		byte[] png = File.ReadAllBytes(AndroidShare.LastImagePath);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));

		host.Run("tap WatchReplayPopup/CloseButton");
		// The WhatsApp button appears only when that package is listed as installed, so the popup
		// is reopened after adding it.
		AppExists.Installed.Add("com.whatsapp");
		host.Run("popup WATCH_REPLAY_POPUP");
		host.Run("tap WhatsappShareButton");
		Assert.Equal("whatsapp", AndroidShare.LastKind);
	}
}

public class GiftTests : GameTest
{
	[Fact]
	public void ADoorGivesItsPrizeAndContinueCallsBack()
	{
		host.Run("popup GIFT_POPUP");
		Assert.Null(GameObject.Find("ContinueButton"));
		host.Run("tap Door2");
		// One pick disables all three doors.
		Assert.All(new[] { "Door1", "Door2", "Door3" }, door => Assert.False(Find(door).GetComponent<Collider>().enabled));
		string prize = Text("Door2/PrizeLabel");
		Assert.Equal(Color.yellow, Find("Door2/PrizeLabel").GetComponent<tk2dTextMesh>().color);
		// Sorted as numbers, the three labels are 10, 20 and 50, so the doors hold those values in
		// some order.
		Assert.Equal(new[] { "10", "20", "50" }, new[] { Text("Door1/PrizeLabel"), prize, Text("Door3/PrizeLabel") }.OrderBy(p => int.Parse(p)));
		Assert.Equal(0, PlayerStatus.GetCoins());
		host.Run("wait 1.1");
		// Coins are credited only after about 1.1 s; the next prize time is set about 240 minutes
		// ahead.
		Assert.Equal(int.Parse(prize), PlayerStatus.GetCoins());
		Assert.Equal(prize, Text("CoinsLabel"));
		Assert.InRange((DateTime.Parse(PlayerStatus.GetNextPrizeTime()) - DateTime.Now).TotalMinutes, 239, 240);
		host.Run("wait 0.5");
		// Continue shows up 0.5 s later and logs "gift closed" when tapped.
		Assert.Contains("[host] gift closed", Output("tap ContinueButton"));
		Assert.Null(PopupManager.Instance.CurrentPopup);
	}
}

public class RemindersTests : GameTest
{
	[Fact]
	public void PauseAndQuitScheduleRemindersFromTheNextPrizeTimeAndResumeCancelsThem()
	{
		host.Run("pause");
		// With no prize times saved, pausing schedules nothing.
		Assert.Empty(LocalNotifications.ScheduledList);

		PlayerStatus.SavePrizeTimes(DateTime.Now, DateTime.Now.AddHours(2));
		host.Run("pause");
		Assert.Equal(new[] { "NOTIFICATION_PRIZE_TITLE_0", "NOTIFICATION_PRIZE_TITLE_1" }.Select(StringTable.GetText),
			LocalNotifications.ScheduledList.Select(n => n.title));
		// Prize times of now and now+2h give reminders at about 7,200,000 ms (2 h) and 10,800,000
		// ms (3 h), one hour apart; the ranges allow for up to 10 s elapsing.
		Assert.InRange(LocalNotifications.ScheduledList[0].delayMs, 7190000, 7200000);
		Assert.InRange(LocalNotifications.ScheduledList[1].delayMs, 10790000, 10800000);
		host.Run("resume");
		Assert.Empty(LocalNotifications.ScheduledList);

		// With both times in the past, quitting schedules reminders at 10 minutes and 70 minutes.
		PlayerStatus.SavePrizeTimes(DateTime.Now.AddHours(-5), DateTime.Now.AddHours(-1));
		host.Run("quit");
		Assert.Equal(new[] { 600000, 4200000 }, LocalNotifications.ScheduledList.Select(n => n.delayMs));
	}
}
