/*
 * xUnit tests that start a run through GameTest, drive it with Host commands such as key, hold,
 * wait, frames and hit, and check car position, speed cap, camera, road and water streaming, tile
 * counting and confetti posts against fixed numbers. Each test gets a fresh Host and the seed 7
 * set in GameTest, so the expected positions and counts depend on that seed and on the scene
 * GameScene builds.
 */
using System.Collections.Generic;
using System.Linq;
using RacingGameKit;
using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

public class SteerTests : GameTest
{
	[Fact]
	public void KeysAndHoldsSteerWithinTheRoadAndReturnSwitchesTheCamera()
	{
		StartRun();
		Transform target = Find("Waypoint2").transform;
		host.Run("key D 50");
		// Pressing D for 50 frames puts Waypoint2 at x 25.5 and a second later the car is there
		// too; holding left for 100 frames moves both to x 16.
		Assert.Equal(25.5f, target.position.x);
		host.Run("wait 1");
		Assert.Equal(25.5f, Car.transform.position.x);
		host.Run("hold left 100");
		Assert.Equal(16f, target.position.x);
		host.Run("wait 1");
		Assert.Equal(16f, Car.transform.position.x);

		Vector3 camera = Find("_GameCamera").transform.position;
		Assert.Equal(21f, camera.x);
		// With the car at x 16 the camera stays at x 21 and sits 10 above the car, checked to two
		// decimals.
		Assert.Equal(Car.transform.position.y + 10, camera.y, 2);
		Race_Camera style = Find("_GameCamera").GetComponent<Race_Camera>();
		host.Run("key Return 1");
		Assert.Equal(2, style.cameraStyle);
		camera = Find("_GameCamera").transform.position;
		host.Run("frames 5");
		// After Return switches to style 2 the camera's z stays the same over five frames; a
		// second Return goes back to style 1.
		Assert.Equal(camera.z, Find("_GameCamera").transform.position.z);
		host.Run("key Return 1");
		Assert.Equal(1, style.cameraStyle);
	}

	[Fact]
	public void WithTheDebugMarkerOffTheCarDrivesAndReturnSwitchesTheCamera()
	{
		EngineHost.Clear();
		// The builder lambda runs after GameScene.Build and turns isDebug off before the run
		// starts, so the test covers the non-debug path.
		EngineHost.LoadScene(() => { GameScene.Build(); Object.FindObjectOfType<DriveManager>().isDebug = false; });
		StartRun(1);
		Assert.True(DriveManager.Instance.IsCarMovementEnabled);
		host.Run("key Return 1");
		Assert.Equal(2, Find("_GameCamera").GetComponent<Race_Camera>().cameraStyle);
	}
}

public class DistanceAndSpeedCapTests : GameTest
{
	[Fact]
	public void DistanceIsZOverTenAndTheCapRampsFrom80To100()
	{
		StartRun(2);
		host.Run("wait 58");
		float start = DriveManager.Instance.CarInitialZPosition;
		// Distance is whole tens of z travelled, truncated: a car 1234 units past its start gives
		// 123, which the score label must show as text.
		int distance = (int)((Car.transform.position.z - start) / 10);
		Assert.Equal(distance, DriveManager.Instance.CurrentDistance);
		Assert.Equal(distance.ToString(), Text("ScoreLabel"));
		float speed = Car.GetComponent<RGKCar_Engine>().SpeedAsKM;
		// Two seconds plus 58 is 60 seconds in, where the speed sits near 90 km/h, halfway from 80
		// to 100, and equals the current LimitSpeedTo; 70 seconds later it has reached 100.
		Assert.InRange(speed, 89.5f, 90.5f);
		Assert.Equal(speed, Car.GetComponent<RGKCar_Setup>().EngineData.LimitSpeedTo, 1);
		host.Run("wait 70");
		Assert.Equal(100f, Car.GetComponent<RGKCar_Engine>().SpeedAsKM);
	}
}

public class RoadStreamingTests : GameTest
{
	[Fact]
	public void RoadAndWaterStayAroundTheCar()
	{
		RoadTileManager road = RoadTileManager.Instance;
		// Before the run starts the first tile has no active obstacles.
		Assert.Empty(road.onUseRoadtileList[0].GetComponentsInChildren<Obstacle>(false));
		StartRun();
		for (int second = 0; second < 120; second++)
		{
			host.Run("wait 1");
			float z = Car.transform.position.z;
			// Each second, road tiles must reach at least 900 ahead of the car and keep no more
			// than 100 behind, water 1900 ahead and 1100 behind, with one unit of slack; the car
			// must lie on the current tile.
			Assert.True(road.onUseRoadtileList.Last().frontFit.position.z >= z + 900);
			Assert.True(road.onUseRoadtileList[0].frontFit.position.z >= z - 100 - 1);
			Assert.True(road.onUseWatertileList.Last().transform.position.z >= z + 1900 - 1);
			Assert.True(road.onUseWatertileList[0].transform.position.z >= z - 1100 - 1);
			Assert.InRange(z, road.CurrentTile.backFit.position.z, road.CurrentTile.frontFit.position.z);
			// No confetti post is left more than about 51 behind the car.
			Assert.All(Object.FindObjectsOfType<ConfettiStick>(), stick => Assert.True(stick.transform.position.z >= z - 51));
		}
		// After two minutes the first tile is gone, at least one tile is mirrored by an x scale of
		// -1, and each tile after the first has exactly one active child whose name starts with
		// Layout.
		Assert.DoesNotContain(road.onUseRoadtileList, tile => tile.name == "Tile0");
		Assert.Contains(road.onUseRoadtileList, tile => tile.transform.localScale.x == -1);
		Assert.All(road.onUseRoadtileList.Skip(1), tile =>
			Assert.Single(tile.GetComponentsInChildren<Transform>(false), t => t.name.StartsWith("Layout")));
		// Posts sit 20 past each 100 step from 50, for example at z 170 or 270.
		Assert.All(Object.FindObjectsOfType<ConfettiStick>(), stick => Assert.Equal(20f, (stick.transform.position.z - 50) % 100));
	}

	[Fact]
	public void AMirroredTileKeepsItsSpotsOnTheRoad()
	{
		StartRun();
		Tile mirrored = RoadTileManager.Instance.onUseRoadtileList.First(tile => tile.transform.localScale.x == -1);
		float[] xs = mirrored.GetComponentsInChildren<Transform>().Where(t => t.name == "CoinSpot").Select(t => t.position.x).ToArray();
		Assert.All(xs, x => Assert.InRange(x, 16.5f, 25.5f));
		// The first coin spot of the mirrored tile lands at x 24.9 and every spot stays between
		// 16.5 and 25.5.
		Assert.Equal(24.9f, xs[0], 3);
	}
}

public class TileCounterTests : GameTest
{
	static void MarkTutorialTiles(bool tutorial)
	{
		RoadTileManager road = RoadTileManager.Instance;
		// Sets the private tutorialTile flag through GameScene on the tiles in use and on the
		// pooled tileList, so every tile is counted or every tile left out.
		foreach (Tile tile in road.onUseRoadtileList.Concat((List<Tile>)GameScene.Get(road, "tileList")))
			GameScene.Set(tile, "tutorialTile", tutorial);
	}

	[Fact]
	public void EveryTilePassedCountsAlsoWhenItComesBackFromThePool()
	{
		MarkTutorialTiles(false);
		StartRun(70);
		// Tiles passed is the whole hundreds past z 50, plus one: a car at z 1230 has passed 12;
		// this must exceed GameScene.TileCount, so tiles reused from the pool are counted again.
		int passed = (int)((Car.transform.position.z - 50) / 100) + 1;
		Assert.True(passed > GameScene.TileCount);
		Assert.Equal(passed.ToString(), Text("TilesLabel"));
	}

	[Fact]
	public void TutorialTilesAreLeftOut()
	{
		MarkTutorialTiles(true);
		StartRun(20);
		// The car is beyond z 400, yet with every tile marked as tutorial the label stays at 0.
		Assert.True(Car.transform.position.z > 400);
		Assert.Equal("0", Text("TilesLabel"));
	}
}

public class ConfettiPostsTests : GameTest
{
	[Fact]
	public void PassingAPostPlaysScoreConfettiOrRecordConfettiAboveTheHiScore()
	{
		// A hi-score of 1000 keeps the run below it, so the post plays Score; lowering it to 1
		// makes the next post play RecordScore and its record particles.
		PlayerStatus.SetHiScore(1000);
		StartRun();
		host.Run("hit confetti");
		// The post just hit is taken to be the one nearest the car.
		ConfettiStick stick = Object.FindObjectsOfType<ConfettiStick>().OrderBy(s => Vector3.Distance(s.transform.position, Car.transform.position)).First();
		Assert.Equal("Score", AudioController.Played.Last());
		Assert.Equal(1, stick.transform.Find("ScoreParticles").GetComponent<ParticleSystem>().playCount);
		Assert.False(stick.transform.Find("RecordParticles").GetComponent<ParticleSystem>().isPlaying);

		PlayerStatus.SetHiScore(1);
		host.Run("hit confetti");
		Assert.Equal("RecordScore", AudioController.Played.Last());
		Assert.True(stick.transform.Find("RecordParticles").GetComponent<ParticleSystem>().isPlaying);
	}
}
