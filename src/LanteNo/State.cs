namespace LanteNo{
	/// <summary>
	/// Base of every state an entity's StateMachine runs; each call gets the owning entity, so one
	/// state instance could serve several entities if it kept no per-entity fields.
	/// </summary>
	public abstract class State
	{
		// Called once when the state machine enters this state.
		public abstract void Enter(BaseGameEntity entity);

		// Called from the entity's Update while this state is active.
		public abstract void Execute(BaseGameEntity entity);

		// Called from the entity's FixedUpdate while this state is active.
		public abstract void ExecuteInFixedUpdate(BaseGameEntity entity);

		// Returns true when the state handled the message.
		public abstract bool OnMessage(BaseGameEntity entity, Telegram message);

		// Called once when the state machine leaves this state.
		public abstract void Exit(BaseGameEntity entity);
	}
}
