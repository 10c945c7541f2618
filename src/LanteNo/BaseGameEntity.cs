using UnityEngine;
using LanteNo;

namespace LanteNo{
	/// <summary>
	/// Derived entities that override Awake must call base.Awake, or they get no ID, no state
	/// machine and no registration.
	/// </summary>
	public abstract class BaseGameEntity : MonoBehaviour {

		//This is the next valid ID. Each time a GameEntity is instantiated this value is updated
		private	static	int		sNextValidID = 0;	

		//Every entity must have a unique identifying number
		private int			mID;				
	
	   //every entity has a type associated with it (health, troll, ammo etc)
		protected	EntityType			mType;
  
		//this is a generic flag. 
		protected	bool				mTag;

		//Is this object ready for an update?
		protected	bool				mReadyForTriggerUpdate;
		
  
		//Is this entity still alive? set to false when cleaning up an entity that is not used anymore
		protected bool mAlive;
  
		// Each entity's State Machine
		protected	StateMachine		mFSM;
  
		// this is the id
		public int ID
		{
			get{ return mID; }
		}
		// Is this entity tagged?
		public bool Tagged
		{
			get{ return mTag; }
		}
		// FSM of this entity
		public StateMachine FSM
		{
			get{ return mFSM; }
		}
		// Time that is keeped track, incremented at each frame update.
		protected float mTime;

		// CONSTRUCTOR
		public virtual void Awake ()
		{
			mType = EntityType.DEFAULT_ENTITY_TYPE;
			// IDs only ever increase until ResetNextValidID, so two live entities never share an
			// ID unless the counter is reset while entities still exist.
			mID = NextValidID ();
			mFSM = new StateMachine (this);
			// Registration happens in Awake, before Start, so an entity can receive messages
			// before its Start has set its fields.
			EntityManager.Instance ().RegisterEntity (this);
		}
		 
		public virtual void Start() {
			mTag = false;
			mReadyForTriggerUpdate = false;
			mAlive = true;
			// The timer starts at 30 seconds, not zero, so a timer check is already past any
			// threshold under 30 until ResetTimer is called.
			mTime = 30.0f;
		}

		// Update of the entity
		public virtual void Update(){
			mTime += Time.deltaTime;

			// FSM should be continuously updated.
			mFSM.Update ();
		}
		// FixedUpdate of the entity (Also FSM of the entity is updated).
		public virtual void FixedUpdate(){
			mFSM.FixedUpdate ();
		}

		// Returns the next valid ID and advances the counter.
		private int NextValidID ()
		{
			// Post-increment: the caller gets the current value and the counter moves one up, e.g.
			// 0 is returned and the counter becomes 1.
			return sNextValidID++;
		}

		// Handling messages that are sent to this entitiy
		public virtual bool HandleMessage(Telegram msg ){
			return mFSM.HandleMessage (msg);
		}

		// Next valid ID
		public static int GetNextValidID(){
			return sNextValidID;
		}
		// Resets the ID counter.
		public static void ResetNextValidID(){
			// Resetting while entities are registered makes new IDs collide with theirs, and the
			// registry's Add throws on a duplicate key.
			sNextValidID = 0;
		}

		// Make this entity tagged.
		public void Tag(){mTag=true;}
		// Make this entity untagged.
		public void UnTag(){mTag=false;}

		// Current time.
		public float GetTime()
		{
			return mTime;
		}
		// Reset the timer.
		public void ResetTimer()
		{
			mTime = 0.0f;
		}

		// Returns the type.
		public EntityType GetEntityType(){return mType;}

		// Changes the entity state
		public void ChangeState(State newState){
			mFSM.ChangeState (newState);
		}
	}
}
