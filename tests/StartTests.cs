/*
 * Checks the state right after launch and on the first runs. Prepare seeds coins, score, muted
 * sound effects and a leftover notification; the menu test expects these values in the HUD and
 * audio volume, and expects the old notification to be cleared. The run tests check that a menu
 * tap starts a race with the saved car and that calling Play again replaces the car and race
 * manager.
 */
using RacingGameKit;
using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	protected override void Prepare()
	{
		PlayerPrefs.SetInt(GameConstants.COINS_SAVE_NAME, 12);
		PlayerPrefs.SetInt(GameConstants.SCORE_SAVE_NAME, 34);
		PlayerPrefs.SetInt(GameConstants.SFX_STATE_SAVE_NAME, 0);
		LocalNotifications.ShowNotification("old", "reminder", 1000, 1000);
	}

	[Fact]
	public void MenuIsEnteredWithItsHudSavedSettingsAndNoReminders()
	{
		Assert.IsType<MenuScreen>(ScreensManager.Instance.CurrentScreen);
		Assert.True(Find("MenuScreen").activeInHierarchy);
		Assert.True(Find("MAIN_MENU_SCREEN_HUD").activeInHierarchy);
		Assert.Null(GameObject.Find("GAMEPLAY_SCREEN_HUD"));
		Assert.Equal("12", Text("CoinsLabel"));
		Assert.Equal("34", Text("HiScoreLabel"));
		Assert.Equal(0f, AudioController.GetCategoryVolume("SFX"));
		Assert.Empty(LocalNotifications.ScheduledList);
	}
}

public class StartRunTests : GameTest
{
	/// <summary>
	/// Last played car 1 is expected to spawn as BlueCar.
	/// </summary>
	protected override void Prepare() { PlayerPrefs.SetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, 1); }

	[Fact]
	public void TapOnTheMenuStartsARaceWithTheLastPlayedCar()
	{
		host.Tap("MenuScreen");
		Assert.Equal(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		Race_Manager race = Find("RaceManager").GetComponent<Race_Manager>();
		// The race starts within five frames of the tap, not on the tap's own frame.
		Assert.False(race.IsRaceStarted);
		host.Frames(5);
		Assert.True(race.IsRaceStarted);
		Assert.Equal("BlueCar(Clone)", Car.name);
		host.Run("wait 3");
		Assert.True(DriveManager.Instance.IsCarMovementEnabled);
		Assert.True(Car.GetComponent<RGKCar_Engine>().SpeedAsKM > 0);
		Assert.True(Car.transform.position.z > 30);
		Assert.Equal(Car, RoadTileManager.Instance.car);
		// The distance is the whole part of z/10, so z = 37.4 gives 3.
		Assert.Equal((int)(Car.transform.position.z / 10), DriveManager.Instance.CurrentDistance);
	}

	[Fact]
	public void ANewRunReplacesTheRaceManagerAndTheCar()
	{
		StartRun();
		GameObject firstCar = Car;
		GameManager.Instance.Play(CarId.INVALID_CAR_ID);
		// Three frames in, movement and the wheels are still off; by frame ten the wheels are on,
		// the old car is destroyed, one race manager remains and the new car is near the start.
		host.Frames(3);
		Assert.False(DriveManager.Instance.IsCarMovementEnabled);
		Assert.All(Car.GetComponentsInChildren<RGKCar_Wheel>(), wheel => Assert.False(wheel.enabled));
		host.Frames(7);
		Assert.All(Car.GetComponentsInChildren<RGKCar_Wheel>(), wheel => Assert.True(wheel.enabled));
		Assert.True(firstCar == null);
		Assert.Single(Object.FindObjectsOfType<Race_Manager>());
		Assert.True(Car.transform.position.z < 5);
	}
}
