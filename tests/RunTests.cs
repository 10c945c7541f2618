/*
 * Exercises events during a run: coin pickup, crossers brought by new road tiles, obstacle
 * crashes, stuck-car recovery, falls into water and end-of-run scoring. Tests start a run with
 * StartRun, inject collisions through "hit" commands or EngineHost.Touch, and advance time with
 * "wait" or Frames. They then check PlayerStatus, RunStatus, AudioController.Played, particles,
 * the current screen and analytics events.
 */
using System.Linq;
using DeadZoneKit;
using RacingGameKit;
using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

public class CoinsTests : GameTest
{
	[Fact]
	public void ATouchedCoinIsSavedCountedAndGone()
	{
		StartRun(2);
		// Picks the coin nearest the car, which is the one the "hit coin" command is expected to
		// touch.
		Coin coin = Object.FindObjectsOfType<Coin>().OrderBy(c => Vector3.Distance(c.transform.position, Car.transform.position)).First();
		Assert.Equal("CoinSpot", coin.transform.parent.name);
		host.Run("hit coin");
		// Unity's overloaded == reports a destroyed object as null, so this shows the coin was
		// destroyed.
		Assert.True(coin == null);
		Assert.Equal(1, PlayerStatus.GetCoins());
		Assert.Equal("1", Text("CoinsLabel"));
		Assert.Equal(1, RunStatus.CollectedCoins);
		Assert.Equal(1, RunStatus.TotalCoins);
		Assert.Equal("PickupCoin", AudioController.Played.Last());
		Assert.True(Car.transform.Find("CoinLeftParticles").GetComponent<ParticleSystem>().isPlaying);
	}
}

public class CrossersTests : GameTest
{
	/// <summary>
	/// Car 2 is the car whose list yields the BROWN_COW and GHOST_WHITE crossers checked below.
	/// </summary>
	protected override void Prepare() { PlayerPrefs.SetInt(GameConstants.LAST_PLAYED_CAR_SAVE_NAME, 2); }

	/// <summary>The road built before the run has its crossers removed; new tiles bring the car's.</summary>
	Crosser[] DriveToCrossers()
	{
		StartRun(1);
		Assert.Empty(Object.FindObjectsOfType<Crosser>());
		// Waits one second at a time, for up to 60 s, until a crosser exists; it can return an
		// empty array, which callers assert against.
		for (int second = 0; second < 60 && Object.FindObjectsOfType<Crosser>().Length == 0; second++) host.Run("wait 1");
		return Object.FindObjectsOfType<Crosser>();
	}

	[Fact]
	public void CrossersComeFromTheCarsListJumpWhenNearAndPayOnce()
	{
		Crosser[] crossers = DriveToCrossers();
		Assert.NotEmpty(crossers);
		Assert.All(crossers, c => Assert.Contains(c.name, new[] { "BROWN_COW(Clone)", "GHOST_WHITE(Clone)" }));

		// Takes the nearest crosser more than 60 units ahead and steps frames until it is within
		// 35, where it should jump; First throws if there is none.
		Crosser crosser = crossers.OrderBy(c => c.transform.position.z).First(c => c.transform.position.z > Car.transform.position.z + 60);
		while (Mathf.Abs(crosser.transform.position.z - Car.transform.position.z) > 35) host.Frames(1);
		host.Run("wait 0.6");
		Assert.Equal("StartJump", crosser.GetComponent<Animator>().triggers.Last());
		Assert.True(crosser.GetComponent<Rigidbody>().velocity.y > 0);
		Assert.Contains("CrosserJumping", AudioController.Played);
		// Landing on the road fires EndJump, and two seconds later it jumps again.
		host.Run("hit road " + crosser.name);
		Assert.Equal("EndJump", crosser.GetComponent<Animator>().triggers.Last());
		host.Run("wait 2");
		Assert.Equal("StartJump", crosser.GetComponent<Animator>().triggers.Last());

		// Touching the chassis pays 2 to 4 coins, counts one hit and turns the crosser's collider
		// into a trigger, so a later hit on it pays nothing.
		EngineHost.Touch(crosser.GetComponent<Collider>(), Car.transform.Find("Chassis").GetComponentInChildren<Collider>());
		int coins = PlayerStatus.GetCoins();
		Assert.InRange(coins, 2, 4);
		Assert.Equal(1, RunStatus.CrossersHit);
		Assert.Equal(coins, RunStatus.TotalCoins);
		Assert.True(crosser.GetComponent<Collider>().isTrigger);
		host.Run("hit " + crosser.name.Substring(0, 5));
		Assert.Equal(coins, PlayerStatus.GetCoins());
	}

	[Fact]
	public void ACrosserInTheWaterSplashes()
	{
		Crosser crosser = DriveToCrossers().First();
		host.Run("hit water " + crosser.name);
		Assert.Equal("WaterSplash", AudioController.Played.Last());
		// After the splash, the crosser no longer has a WaterParticles child.
		Assert.True(crosser.transform.Find("WaterParticles") == null);
	}

	[Fact]
	public void AllAndAllExceptSpecialsPickFromThePrefabList()
	{
		// ALL yields 5 prefabs and ALL_EXCEPT_SPECIALS yields two, in this order; a specific id
		// given before ALL yields only that one.
		Assert.Equal(5, CrossersPrefabsList.Instance.GetCrossers(CrosserId.ALL).Count);
		Assert.Equal(new[] { "WHITE_SHEEP", "PINK_PIG" }, CrossersPrefabsList.Instance.GetCrossers(CrosserId.ALL_EXCEPT_SPECIALS).Select(c => c.name));
		Assert.Equal(new[] { "GHOST_WHITE" }, CrossersPrefabsList.Instance.GetCrossers(CrosserId.GHOST_WHITE, CrosserId.ALL).Select(c => c.name));
	}
}

public class CrashTests : GameTest
{
	[Fact]
	public void AnObstacleHitSmokesExplodesTakesAScreenshotAndEndsTheRun()
	{
		StartRun();
		host.Run("hit obstacle");
		Assert.Equal("Obstacle", DriveManager.Instance.LastCollidedObject.name);
		// The timeline after the hit: stopped and smoking at 0.5 s, explosion between 1.9 and 2.1
		// s, screenshot by 2.45 s, and the inter-game screen with the car destroyed by 3.15 s.
		host.Run("wait 0.5");
		Assert.Equal(0f, Car.GetComponent<Rigidbody>().velocity.magnitude);
		Assert.True(Car.transform.Find("SmokeParticles").GetComponent<ParticleSystem>().isPlaying);
		Assert.NotNull(Find("_GameCamera").GetComponent<iTween>());
		GameObject car = Car;
		host.Run("wait 1.4");
		Assert.DoesNotContain("ExplosionSound", AudioController.Played);
		host.Run("wait 0.2");
		Assert.Contains("ExplosionSound", AudioController.Played);
		Assert.All(car.transform.Find("Wheels").GetComponentsInChildren<Rigidbody>(), w => Assert.True(w.velocity.magnitude > 0));
		Assert.False(car.GetComponentInChildren<ExploderObject>(true).gameObject.activeSelf);
		Assert.True(Sent("LosingReason"));
		Assert.Null(ScreenshotManager.Instance.CurrentScreenshot);
		host.Run("wait 0.35");
		Assert.NotNull(ScreenshotManager.Instance.CurrentScreenshot);
		Assert.Equal(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		host.Run("wait 0.7");
		Assert.Equal(ScreensManager.ScreenIndex.INTER_GAME_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		Assert.True(car == null);
	}

	[Fact]
	public void AStuckCarWithoutAHitIsRecoveredAtTheRespawnPoint()
	{
		StartRun();
		// A track-limits hit is not recorded as a collision, yet after 2.1 s the car is placed at
		// the respawn z (x 21), 5 units up, and then drives on.
		host.Run("hit trackLimits");
		Assert.Null(DriveManager.Instance.LastCollidedObject);
		host.Run("wait 2.1");
		Vector3 respawn = RoadTileManager.Instance.GetRespawnTransform().position;
		// The precision argument rounds both values to 0 decimal places before comparing.
		Assert.Equal(respawn.z, Car.transform.position.z, 0);
		Assert.Equal(21f, respawn.x);
		Assert.Equal(respawn.y + 5, Car.transform.position.y, 2);
		host.Run("wait 1");
		Assert.True(Car.transform.position.z > respawn.z + 5);
		Assert.Equal(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
	}
}

public class WaterTests : GameTest
{
	[Fact]
	public void FallingIntoTheWaterSplashesStopsTheCameraAndEndsTheRun()
	{
		StartRun();
		host.Run("hit water");
		Assert.Equal("WaterSplash", AudioController.Played.Last());
		Assert.False(Find("_GameCamera").GetComponent<Race_Camera>().enabled);
		// The LosingReason event records the tile the car fell on.
		Assert.Equal(RoadTileManager.Instance.CurrentTile.TileId, Analytics().Single(e => e.Key == "LosingReason").Value["tileId"]);
		float cameraZ = Find("_GameCamera").transform.position.z;
		host.Run("wait 0.2");
		Assert.Equal(cameraZ, Find("_GameCamera").transform.position.z);
		Texture2D screenshot = ScreenshotManager.Instance.CurrentScreenshot;
		Assert.NotNull(screenshot);
		// A new capture destroys the previous texture within one frame, as the null check on the
		// old reference shows.
		ScreenshotManager.Instance.CaptureScreenshot();
		host.Frames(1);
		Assert.True(screenshot == null);
		host.Run("wait 1.2");
		// The screen switches between 1.4 s and 1.6 s after the fall.
		Assert.Equal(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		host.Run("wait 0.2");
		Assert.Equal(ScreensManager.ScreenIndex.INTER_GAME_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
	}

	/// <summary>
	/// Returns the list of analytics events recorded so far, in order, each as a name paired with
	/// its parameters.
	/// </summary>
	static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.IDictionary<string, object>>> Analytics()
	{
		return UnityEngine.Analytics.Analytics.Events;
	}
}

public class EndOfRunTests : GameTest
{
	/// <summary>
	/// A saved hi score of 5 is beaten by the distance of a StartRun(6) run.
	/// </summary>
	protected override void Prepare() { PlayerPrefs.SetInt(GameConstants.SCORE_SAVE_NAME, 5); }

	[Fact]
	public void AHigherDistanceBecomesTheHiScoreAndANewRunStartsClean()
	{
		StartRun(6);
		host.Run("hit coin");
		// The distance is read before the fall and must become the new hi score, with 5 kept as
		// the last hi score.
		int distance = DriveManager.Instance.CurrentDistance;
		host.Run("hit water");
		host.Run("wait 2");
		Assert.Equal(ScreensManager.ScreenIndex.INTER_GAME_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		Assert.True(Find("MenuScreen").activeInHierarchy);
		Assert.Equal(distance, PlayerStatus.GetHiScore());
		Assert.Equal(5, PlayerStatus.GetLastHiScore());
		Assert.True(RunStatus.BrokeHiScore);
		Assert.Equal(distance.ToString(), Text("HiScoreLabel"));
		Assert.True(Sent("DistancePerRun") && Sent("CollectedCoinsPerRun"));

		// Tapping the menu starts a fresh run with its counters reset; car movement is enabled
		// again after 2 s.
		host.Run("tap MenuScreen");
		Assert.Equal(ScreensManager.ScreenIndex.GAMEPLAY_SCREEN, ScreensManager.Instance.CurrentScreenIndex);
		Assert.Equal(0, RunStatus.CollectedCoins);
		Assert.False(RunStatus.BrokeHiScore);
		host.Run("wait 2");
		Assert.True(DriveManager.Instance.IsCarMovementEnabled);
	}

	[Fact]
	public void EqualingTheHiScoreIsNoRecord()
	{
		StartRun(0.6f);
		// The hi score is set to exactly the current distance, and matching it does not count as a
		// record.
		PlayerStatus.SetHiScore(DriveManager.Instance.CurrentDistance);
		host.Run("hit water");
		host.Run("wait 2");
		Assert.False(RunStatus.BrokeHiScore);
	}
}
