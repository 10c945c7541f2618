using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanteNo{

	public class MessageDispatcher 
	{
		// Singleton pattern
		private static MessageDispatcher instance = new MessageDispatcher();

		// Queue for the delayed messages.
		private List<Telegram> priorityQ;

		public const double SEND_MSG_IMMEDIATELY = 0.0f;
		public const object NO_ADDITIONAL_INFO   = null;
		public const int    SENDER_ID_IRRELEVANT = -1;

		// Constructor of the message dispatcher
		private MessageDispatcher()
		{
			priorityQ = new List<Telegram>();
		}

		// Sending the message to the receiver.
		private void Discharge(ref BaseGameEntity pReceiver, Telegram msg)
		{
			// The handled result is ignored; an unhandled message is simply dropped.
			pReceiver.HandleMessage(msg);
		}

		/// <summary>
		/// Returns instance of the message dispatcher.
		/// </summary>
		/// <returns>The instance.</returns>
		public static MessageDispatcher Instance()
		{
			return instance;
		}

		// When no channel is given, use this version of the dispatch message overloading. Sends it to broadcast channel.
		public void DispatchMessage(
			double delay,
			int sender,
			int receiver,
			MessageType msg,
			object extraInfo)
		{
			// Find the receiver 
			BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(receiver);

			// if the receiver doesn't exist, then don't dispatch the message.
			if (pReceiver == null)
			{
				return;
			}

			// Create the message
			Telegram telegram = new Telegram(0.0f, sender, receiver, msg, extraInfo);

			// A zero or negative delay is delivered at once, inside this call.
			if (delay <= 0.0f)
			{
				// If there is no delay, discharge immediately
				Discharge(ref pReceiver, telegram);
			}
			else
			{
				// If there is delay. Record it in the queue.
				// Game time in seconds, e.g. sent at 10.0 with delay 1.5, due at 11.5.
				telegram.DispatchTime = Time.time + delay;

				priorityQ.Add(telegram);
			}
		}

		// If a channel is given, use this overloading.
		public void DispatchMessage(
			double delay,
			int sender,
			int receiver,
			MessageType msg,
			object extraInfo,
			MessageChannel channel)
		{
			// Find the receiver 
			BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(receiver);

			// if the receiver doesn't exist, then don't dispatch the message.
			if (pReceiver == null)
			{
				return;
			}

			// Create the message
			Telegram telegram = new Telegram(0.0f, sender, receiver, msg, extraInfo, channel);

			if (delay <= 0.0f)
			{
				// If there is no delay, discharge immediately
				Discharge(ref pReceiver, telegram);
			}
			else
			{
				// If there is delay. Record it in the queue.
				telegram.DispatchTime = Time.time + delay;

				priorityQ.Add(telegram);
			}
		}

		// Sends the messages to specific type of entity. Used for broadcasting.
		public void DispatchMessage(
			double delay,
			int sender,
			EntityType receiversType,
			MessageType msg,
			object extraInfo,
			bool includeSender)
		{
			// To get all the entities in the session.
			List<BaseGameEntity> receivers = EntityManager.Instance().GetListOfEntities();

			// Iterate to all of the entities
			foreach (BaseGameEntity e in receivers)
			{
				// If the entity's type is wanted then
				if (e.GetEntityType() == receiversType)
				{
					// Entities are matched by type, so the sender is skipped only if it is of the
					// wanted type.
					if (e.ID == sender && !includeSender)
					{
						continue;
					}
					else
					{
						// Dispatch message
						DispatchMessage(delay, sender, e.ID, msg, extraInfo);
					}
				}
			}
		}

		// Sends the messages to the entities of a certain channel. Used for multichannel for team base games for example.
		public void DispatchMessage(
			double delay,
			int sender,
			MessageType msg,
			object extraInfo,
			bool includeSender,
			MessageChannel channel)
		{
			// To get all the entities of the channel.
			List<BaseGameEntity> receivers = EntityManager.Instance().GetListOfEntities(channel);

			// Iterate over the entities. Send the message to them.
			foreach (BaseGameEntity e in receivers)
			{
				if (e.ID == sender && !includeSender)
				{
					continue;
				}
				else
				{
					// Dispatch message
					DispatchMessage(delay, sender, e.ID, msg, extraInfo, channel);
				}
			}
		}

		// Sending delayed messages.
		public void DispatchDelayedMessages()
		{
			// Current time
			double currentTime = Time.time;

			// Get all the delayedmessages
			List<Telegram> delayedMessages = new List<Telegram> (priorityQ);
			TelegramComparer<Telegram> comparer = new TelegramComparer<Telegram> ();
			delayedMessages.Sort(comparer);

			// Messages due at or after the current time wait; one dispatch time of zero or less
			// stops the loop for everything after it.
			while (delayedMessages.Count > 0 && (delayedMessages[0].DispatchTime < currentTime && delayedMessages[0].DispatchTime > 0.0f))
			{
				Telegram telegram = delayedMessages[0];

				// The receiver may have been unregistered since queuing, in which case this lookup
				// gives null and the message is dropped.
				BaseGameEntity pReceiver = EntityManager.Instance().GetEntityFromID(telegram.Receiver);

				// Dispatch the message. 	
				if (pReceiver != null)
					Discharge(ref pReceiver, telegram);

				// Remove it from the queue.
				priorityQ.RemoveAll(queued => ReferenceEquals(queued, telegram));
				delayedMessages.RemoveAt(0);
			}
		}
	}
}
