using System;
using UnityEngine;
using LanteNo;

/// <summary>Example-only scenes: the fill-bar minigame and the LanteNo library's short example.</summary>
public static class Examples
{
	/// <summary>The minigame prototype with its Fill and Target bars, and an entity playing the
	/// same minigame as a LanteNo state.</summary>
	public static void BuildMinigame()
	{
		GameObject minigame = GameScene.Obj("Minigame");
		tk2dSlicedSprite fill = GameScene.Obj("Fill", minigame.transform).AddComponent<tk2dSlicedSprite>();
		fill.dimensions = new Vector2(20, 8);
		tk2dSlicedSprite target = GameScene.Obj("Target", minigame.transform).AddComponent<tk2dSlicedSprite>();
		target.dimensions = new Vector2(24, 0);
		GameScene.Add<MinigamePrototype>(minigame, "spriteFill", fill, "spriteTarget", target);
		GameScene.Obj("FillBarEntity").AddComponent<FillBarEntity>();
	}

	/// <summary>Two entities: ids and registration, a state change and its revert, a global
	/// state, and messages sent at once, delayed, to a type and to a channel.</summary>
	public static void RunLanteNo(Host host)
	{
		EntityManager.Instance().Reset();
		BaseGameEntity.ResetNextValidID();
		ExampleEntity car = null, truck = null;
		EngineHost.LoadScene(() =>
		{
			car = GameScene.Obj("Car").AddComponent<ExampleEntity>();
			truck = GameScene.Obj("Truck").AddComponent<ExampleEntity>();
		});
		foreach (BaseGameEntity e in EntityManager.Instance().GetListOfEntities())
			ExampleState.Print(e.name + " has id " + e.ID + ", registered as " + EntityManager.Instance().GetEntityFromID(e.ID).name);

		ExampleState idle = new ExampleState("Idle"), driving = new ExampleState("Driving");
		car.ChangeState(idle);
		truck.ChangeState(idle);
		car.ChangeState(driving);
		car.FSM.RevertToPreviousState();
		car.FSM.GlobalState = new ExampleState("Global");
		host.Frames(1);

		MessageDispatcher dispatcher = MessageDispatcher.Instance();
		dispatcher.DispatchMessage(MessageDispatcher.SEND_MSG_IMMEDIATELY, car.ID, truck.ID, MessageType.NO_MESSAGE, "at once");
		dispatcher.DispatchMessage(0.5, car.ID, truck.ID, MessageType.NO_MESSAGE, "after 0.5 s");
		ExampleState.Print("delayed message queued at " + Time.time.ToString("0.00"));
		for (int i = 0; i < 30; i++)
		{
			host.Frames(1);
			dispatcher.DispatchDelayedMessages();
		}
		dispatcher.DispatchMessage(MessageDispatcher.SEND_MSG_IMMEDIATELY, car.ID, EntityType.DEFAULT_ENTITY_TYPE, MessageType.NO_MESSAGE, "to every default entity", false);
		dispatcher.DispatchMessage(MessageDispatcher.SEND_MSG_IMMEDIATELY, truck.ID, MessageType.NO_MESSAGE, "on the broadcast channel", true, MessageChannel.BROADCAST_CHANNEL);
	}
}

/// <summary>An example entity: all it does is what BaseGameEntity does.</summary>
public class ExampleEntity : BaseGameEntity { }

/// <summary>An example state that prints what happens to it and handles every message.</summary>
public class ExampleState : State
{
	readonly string stateName;
	public ExampleState(string stateName) { this.stateName = stateName; }

	public static void Print(string what) { Console.WriteLine("[lanteno] " + what); }

	public override void Enter(BaseGameEntity entity) { Print(entity.name + " enters " + stateName); }
	public override void Execute(BaseGameEntity entity) { }
	public override void ExecuteInFixedUpdate(BaseGameEntity entity) { }
	public override void Exit(BaseGameEntity entity) { Print(entity.name + " exits " + stateName); }

	public override bool OnMessage(BaseGameEntity entity, Telegram message)
	{
		Print(entity.name + " (" + stateName + ") handled \"" + message.ExtraInfo + "\" from " + message.Sender + " at " + Time.time.ToString("0.00"));
		return true;
	}
}

/// <summary>An entity playing the fill-bar minigame as a LanteNo state.</summary>
public class FillBarEntity : BaseGameEntity
{
	public override void Start()
	{
		base.Start();
		ChangeState(new StateCarMiniGameFillBar());
	}
}
