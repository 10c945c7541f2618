using UnityEngine;
using System;

namespace LanteNo
{
	/// <summary>
	/// Drives the owner through a current state plus an optional global state; the global state
	/// runs before the current one every frame.
	/// </summary>
	public class StateMachine {

		private BaseGameEntity owner;
		
		private State mCurrentState;
		private State mPreviousState;
		private State mGlobalState;

		public StateMachine(BaseGameEntity owner) {
			this.owner = owner;
			mCurrentState = null;
			mPreviousState = null;
			mGlobalState = null;
		}

		public State CurrentState {
			get { return mCurrentState; }
			set { mCurrentState = value; }
		}

		public State GlobalState {
			get { return mGlobalState; }
			set { mGlobalState = value; }
		}

		public State PreviousState {
			get { return mPreviousState; }
			set { mPreviousState = value; }
		}

		public void Update() {
			if (mGlobalState != null) {
				mGlobalState.Execute(owner); 
			}

			if (mCurrentState != null) {
				mCurrentState.Execute(owner); 
			}
		}


		public void FixedUpdate() {
			if (mGlobalState != null) {
				mGlobalState.ExecuteInFixedUpdate(owner); 
			}
			
			if (mCurrentState != null) {
				mCurrentState.ExecuteInFixedUpdate(owner); 
			}
		}

		/// <summary>
		/// The current state gets the first chance at a message; the global state only sees
		/// messages the current state declines.
		/// </summary>
		public bool HandleMessage(Telegram msg) {
			//first see if the current state is valid and that it can handle
			//the message
			if (mCurrentState != null && mCurrentState.OnMessage(owner, msg)) {
				return true;
			}
			//if not, and if a global state has been implemented, send 
			//the message to the global state
			if (mGlobalState != null && mGlobalState.OnMessage(owner, msg)) {
				return true;
			}
			
			return false;
		}

		//change to a new state
	    public void ChangeState(State newState)
	    {
			// A null state is logged and ignored, so the current state stays.
			if (newState == null ) {
				Debug.LogError("Trying to assign a null state to current");
				return;
			}
			
			//keep a record of the previous state
			mPreviousState = mCurrentState;
			
			//call the exit method of the existing state
			if(mCurrentState != null)
				mCurrentState.Exit(owner);

			//change state to the new state
			mCurrentState = newState;
			
			//call the entry method of the new state
			mCurrentState.Enter(owner);
	    }
		
		//change state back to the previous state
		public void RevertToPreviousState () {
			// If there is no previous state this passes null, which ChangeState logs and ignores.
			ChangeState(mPreviousState);
		}


		//returns true if the current state's type is equal to the type of the
	    //class passed as a parameter. 
	    public bool IsInState(Type state) {
			// Compares exact runtime types, so a subclass of the given type does not count; throws
			// if there is no current state yet.
			if (mCurrentState.GetType() == state)
				return true;
	    	return false;
	    }

		public bool WasInState (State state) {
			if (mPreviousState == null)
				return false;

			if (mPreviousState.GetType() == state.GetType())
				return true;

			return false;
		}
		
		string GetNameOfCurrentState()
		{
			return this.mCurrentState.GetType().Name;
		}
	}
}
