/*
 * Tests for the tutorial images, the fill-bar minigame in its plain and its LanteNo state version,
 * the LanteNo entity, state and message classes run through their example scene, and smaller
 * parts: garage item shaders and focus scale, a two-state button, a particle group, a replaced
 * label text and engine sound pitch. Most classes derive from GameTest and steer the game by Host
 * commands; LanteNoTests builds its own Host on the "lanteno" scene and reads what it prints
 * through GameTest.Printed.
 */
using System.Linq;
using LanteNo;
using RacingGameKit.RGKCar;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void EachTapShowsTheNextImageAndTheLastEndsTutorialMode()
	{
		// The first tap shows TutorialSteer while TutorialCoins is still inactive, so
		// GameObject.Find returns null for it; the next tap swaps them and the third removes the
		// whole Tutorial and clears isTutorial.
		host.Run("tap MenuScreen");
		Assert.True(Find("TutorialSteer").activeSelf);
		Assert.Null(GameObject.Find("TutorialCoins"));
		Assert.True((bool)GameScene.Get(RoadTileManager.Instance, "isTutorial"));
		host.Run("tap");
		Assert.Null(GameObject.Find("TutorialSteer"));
		Assert.True(Find("TutorialCoins").activeSelf);
		host.Run("tap");
		Assert.Null(GameObject.Find("Tutorial"));
		Assert.False((bool)GameScene.Get(RoadTileManager.Instance, "isTutorial"));
	}
}

public class MinigameTests : GameTest
{
	public MinigameTests() : base("minigame") { }

	/// <summary>
	/// Each row gives frames held, the expected red and green, and the fill height; from 33 to 35
	/// frames the height grows by 19.87, from 35 to 37 by 21.02, so each frame adds more than the
	/// last.
	/// </summary>
	[Theory]
	[InlineData(33, 1f, 0.92f, 169.57f)]
	[InlineData(35, 0f, 1f, 189.44f)]
	[InlineData(37, 1f, 0f, 210.46f)]
	public void HoldingFillsFasterAndFasterAndTheBandSetsTheColour(int frames, float red, float green, float height)
	{
		tk2dSlicedSprite fill = Find("Fill").GetComponent<tk2dSlicedSprite>();
		host.Run("hold left " + frames);
		Assert.Equal(height, fill.dimensions.y, 1);
		// Blue is 0.016 only in the yellow row where green is 0.92, and zero otherwise.
		Assert.Equal(new Color(red, green, green == 0.92f ? 0.016f : 0), fill.color);
		host.Run("hold left 10");
		Assert.Equal(height, fill.dimensions.y, 1);
		// Holding 10 more frames leaves the height unchanged, so the bar keeps its value after the
		// first hold; the target band is 24 high.
		Assert.Equal(24f, Find("Target").GetComponent<tk2dSlicedSprite>().dimensions.y, 3);
	}

	[Fact]
	public void TheStateVersionFillsTheSameWay()
	{
		State state = Find("FillBarEntity").GetComponent<FillBarEntity>().FSM.CurrentState;
		Assert.IsType<StateCarMiniGameFillBar>(state);
		host.Run("hold left 20");
		// 0.5 × 20 × 21 = 210 = 1 + 2 + … + 20, so each held frame adds its own frame count to
		// fillValue, and the state then reports finished.
		Assert.Equal(0.5f * 20 * 21, (float)GameScene.Get(state, "fillValue"), 1);
		Assert.True((bool)GameScene.Get(state, "finished"));
	}
}

public class LanteNoTests
{
	[Fact]
	public void TheExampleRegistersChangesStatesAndDeliversEveryKindOfMessage()
	{
		// Building the Host runs the example scene; its output is split into trimmed, non-empty
		// lines and must match this order exactly, including the delayed message arriving 0.5
		// after it was queued at 0.02.
		string[] lines = GameTest.Printed(() => new Host("lanteno")).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
		Assert.Equal(new[] {
			"[lanteno] Car has id 0, registered as Car",
			"[lanteno] Truck has id 1, registered as Truck",
			"[lanteno] Car enters Idle",
			"[lanteno] Truck enters Idle",
			"[lanteno] Car exits Idle",
			"[lanteno] Car enters Driving",
			"[lanteno] Car exits Driving",
			"[lanteno] Car enters Idle",
			"[lanteno] Truck (Idle) handled \"at once\" from 0 at 0.02",
			"[lanteno] delayed message queued at 0.02",
			"[lanteno] Truck (Idle) handled \"after 0.5 s\" from 0 at 0.52",
			"[lanteno] Truck (Idle) handled \"to every default entity\" from 0 at 0.62",
			"[lanteno] Car (Idle) handled \"on the broadcast channel\" from 1 at 0.62",
			"[lanteno] Truck (Idle) handled \"on the broadcast channel\" from 1 at 0.62" }, lines);
	}

	[Fact]
	public void MessagesGoOnlyToRegisteredEntitiesAndTheGlobalStateGetsWhatTheCurrentOneDeclines()
	{
		new Host("lanteno");
		ExampleEntity truck = GameObject.Find("Truck").GetComponent<ExampleEntity>();
		// Once unregistered, the truck's id finds no entity, and dispatching to it at once must
		// not throw.
		EntityManager.Instance().UnregisterEntity(truck);
		Assert.Null(EntityManager.Instance().GetEntityFromID(truck.ID));
		MessageDispatcher.Instance().DispatchMessage(0, 0, truck.ID, MessageType.NO_MESSAGE, null);

		BaseGameEntity car = EntityManager.Instance().GetEntityFromID(0);
		// The global state handles what StateCarMiniGameFillBar declines, so HandleMessage is
		// true; with no global state it is false, and the current state and the earlier Driving
		// state are still reported.
		car.FSM.CurrentState = new StateCarMiniGameFillBar();
		Assert.True(car.HandleMessage(new Telegram()));
		car.FSM.GlobalState = null;
		Assert.False(car.HandleMessage(new Telegram()));
		Assert.True(car.FSM.IsInState(typeof(StateCarMiniGameFillBar)));
		Assert.True(car.FSM.WasInState(new ExampleState("Driving")));
	}

	[Fact]
	public void DelayedMessagesDueTogetherAllArriveAndOnesForAGoneOrUnknownEntityAreDropped()
	{
		Host host = new Host("lanteno");
		MessageDispatcher dispatcher = MessageDispatcher.Instance();
		ExampleEntity car = GameObject.Find("Car").GetComponent<ExampleEntity>(), truck = GameObject.Find("Truck").GetComponent<ExampleEntity>();
		// Both messages fall due after 0.1; the truck is unregistered before then, so over ten
		// frames only the car's broadcast copy arrives and nothing is printed for the truck.
		dispatcher.DispatchMessage(0.1, car.ID, EntityType.DEFAULT_ENTITY_TYPE, MessageType.NO_MESSAGE, "together", true);
		dispatcher.DispatchMessage(0.1, car.ID, truck.ID, MessageType.NO_MESSAGE, "too late");
		EntityManager.Instance().UnregisterEntity(truck);
		string printed = GameTest.Printed(() => { for (int i = 0; i < 10; i++) { host.Frames(1); dispatcher.DispatchDelayedMessages(); } });
		Assert.Contains("Car (Idle) handled \"together\"", printed);
		Assert.DoesNotContain("Truck", printed);

		// The truck never changed state, so reverting logs an error and it stays in its
		// ExampleState.
		Assert.Contains("[error]", GameTest.Printed(truck.FSM.RevertToPreviousState));
		Assert.True(truck.FSM.IsInState(typeof(ExampleState)));

		// After Reset the registry is empty and a broadcast with no receivers must not throw.
		EntityManager.Instance().Reset();
		Assert.Null(EntityManager.Instance().GetEntityFromID(car.ID));
		dispatcher.DispatchMessage(0, car.ID, EntityType.DEFAULT_ENTITY_TYPE, MessageType.NO_MESSAGE, null, true);
	}
}

public class PartsTests : GameTest
{
	[Fact]
	public void GarageItemShaderByStateAndFocusScale()
	{
		GameObject prefab = CarsPrefabsList.Instance.CarsPrefabs[1];
		// The prefab is marked not purchased before the copy is made, so the copy starts with the
		// NotPurchased shader and its Animator off; OnPurchased then switches both, and with
		// available false it shows NotAvailable.
		GameScene.Set(prefab.GetComponent<GarageItem>(), "purchased", false);
		GarageItem item = Object.Instantiate(prefab).GetComponent<GarageItem>();
		host.Frames(1);
		Renderer mesh = item.transform.Find("Mesh").GetComponent<Renderer>();
		Assert.Equal("NotPurchased", mesh.material.shader.name);
		Assert.False(item.GetComponent<Animator>().enabled);
		item.SendMessage("OnPurchased");
		Assert.Equal("Purchased", mesh.material.shader.name);
		Assert.True(item.GetComponent<Animator>().enabled);
		GameScene.Set(item, "available", false);
		item.SendMessage("OnPurchased");
		Assert.Equal("NotAvailable", mesh.material.shader.name);

		item.SendMessage("OnGainFocus");
		// Gaining focus scales the item to 1.5 within 0.6 seconds and losing it brings it back to
		// 1.
		host.Run("wait 0.6");
		Assert.Equal(Vector3.one * 1.5f, item.transform.localScale);
		item.SendMessage("OnLoseFocus");
		host.Run("wait 0.6");
		Assert.Equal(Vector3.one, item.transform.localScale);
	}

	[Fact]
	public void TwoStatesButtonPressesReleasesAndBlinks()
	{
		StartRun(1);
		// Pressing shows the Pressed child and hides Normal, which GameObject.Find then cannot see
		// because it skips inactive objects.
		host.Run("send PauseButton OnMouseDown");
		Assert.True(Find("PauseButton/Pressed").activeSelf);
		Assert.Null(GameObject.Find("Normal"));
		host.Run("send PauseButton OnMouseUpAsButton");
		Assert.True(Find("PauseButton/Normal").activeSelf);
		host.Run("send PauseButton AnimateButtonBlink");
		// The blink shows Blink at 0.35 seconds and Normal again 0.3 later; a press 0.7 seconds
		// before the end still leaves Pressed shown.
		host.Run("wait 0.35");
		Assert.True(Find("PauseButton/Blink").activeSelf);
		Assert.Null(GameObject.Find("Normal"));
		host.Run("wait 0.3");
		Assert.True(Find("PauseButton/Normal").activeSelf);
		Assert.Null(GameObject.Find("Blink"));
		host.Run("send PauseButton OnMouseDown");
		host.Run("wait 0.7");
		Assert.True(Find("PauseButton/Pressed").activeSelf);
	}

	[Fact]
	public void ParticleGroupStringReplacerAndEnginePitch()
	{
		Assert.Equal("Tap to play", Text("TapToPlayLabel"));

		// 100 coins let the prize popup's SortCarButton be tapped; the particle group starts all
		// its systems together after about 1.02 seconds.
		PlayerStatus.IncreaseCoins(100);
		host.Run("popup PRIZE_POPUP");
		host.Run("tap SortCarButton");
		ParticleSystem[] group = Find("HUD/CollectCarParticles").GetComponentsInChildren<ParticleSystem>();
		Assert.All(group, p => Assert.False(p.isPlaying));
		host.Run("wait 1.02");
		Assert.All(group, p => Assert.True(p.isPlaying));
		PopupManager.Instance.RemovePopup();

		StartRun(4);
		float speed = Car.GetComponent<RGKCar_Engine>().SpeedAsKM;
		AudioObject sound = Object.FindObjectsOfType<AudioObject>().Last(a => a.name.Contains("EngineSound"));
		// Engine pitch runs from -1 at rest to 1 at 100 km/h, for example 75 km/h gives -1 + 1.5 =
		// 0.5.
		Assert.Equal(-1 + 2 * speed / 100, sound.pitch, 2);
	}
}
