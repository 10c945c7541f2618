using System.Collections.Generic;

namespace LanteNo{
	/// <summary>
	/// All entities are in the broadcast channel; other channels are extra groupings, and ID lookup
	/// only ever looks at the broadcast channel.
	/// </summary>
	public class EntityManager 
	{
		// To achieve Singleton pattern.
		private static EntityManager sInstance = new EntityManager();

		// All the entities will be added here. Each channel has its own map.
		private Dictionary<MessageChannel, Dictionary<int, BaseGameEntity>> mEntityMap = new Dictionary<MessageChannel, Dictionary<int, BaseGameEntity>>();


		// Singleton class there isn't any need to access this.
		public EntityManager ()	{}

		// Instance of this class
		public static EntityManager Instance()  
		{
			return sInstance;
		}

		public void RegisterEntity(BaseGameEntity newEntity){
			RegisterEntity (MessageChannel.BROADCAST_CHANNEL, newEntity);
		}

		// Registers a new entity to specified channel.
		public void RegisterEntity(MessageChannel channel, BaseGameEntity newEntity){
			if (!mEntityMap.ContainsKey (channel)) {
				mEntityMap.Add(channel, new Dictionary<int, BaseGameEntity>());
			}

			// Dictionary.Add throws if the ID is already in this channel, so registering the same
			// entity twice in one channel fails.
			mEntityMap [channel].Add (newEntity.ID, newEntity);
		}

		// Returning an entity by id.
		public BaseGameEntity GetEntityFromID(int id){
			// Gives null too while the broadcast map does not exist: before any entity registers or
			// after Reset.
			if (mEntityMap.ContainsKey (MessageChannel.BROADCAST_CHANNEL) && mEntityMap [MessageChannel.BROADCAST_CHANNEL].ContainsKey (id)) {
				return mEntityMap [MessageChannel.BROADCAST_CHANNEL] [id];
			}
			return null;
		}

		// Removes an entity from all the channels.
		public void UnregisterEntity(BaseGameEntity pEntity){
			// Removes the entity from every channel, including the broadcast one, so ID lookup no
			// longer finds it.
			foreach (Dictionary<int, BaseGameEntity> id2Entity in mEntityMap.Values) {
				if(id2Entity.ContainsKey(pEntity.ID)){
					id2Entity.Remove(pEntity.ID);
				}
			}
		}

		// Removes an entity from a certain channel.
		public void UnregisterEntity(MessageChannel channel, BaseGameEntity pEntity){
			// Indexing a channel that was never registered throws instead of doing nothing.
			if (mEntityMap [channel].ContainsKey (pEntity.ID)) {
				mEntityMap[channel].Remove(pEntity.ID);
			}
		}

		// Removes all the maps from all the channels.
		public void Reset(){
			// Removes the channel maps themselves, so lookups and lists find nothing until an entity
			// registers again.
			mEntityMap.Clear ();
		}

		// Removes all the entities from a certain channel.
		public void Reset(MessageChannel channel){
			if (mEntityMap.ContainsKey (channel)) {
				mEntityMap[channel].Clear();
			}
		}

		// Returns all the entities.
		public List<BaseGameEntity> GetListOfEntities(){
			// Returns a copy, so callers may register or unregister entities while iterating it.
			return GetListOfEntities (MessageChannel.BROADCAST_CHANNEL);
		}

		// Returns all the entities from a certain channel.
		public List<BaseGameEntity> GetListOfEntities(MessageChannel channel){
			return mEntityMap.ContainsKey (channel) ? new List<BaseGameEntity> (mEntityMap [channel].Values) : new List<BaseGameEntity> ();
		}

	}
}
