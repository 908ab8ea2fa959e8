using System;
using System.Collections.Generic;

namespace DRATEREX.Base.EventAggregator
{
	public static class DPBaseEventAggregator
	{
		// Event storage
		static readonly Dictionary<Type,object> _events = new Dictionary<Type, object>();

        /// <summary>
        /// Returns an event instance.
        /// </summary>
        /// <typeparam name="TEventType">The type of the event.</typeparam>
        /// <returns>A shared instance of an eventType</returns>
		public static TEventType GetEvent<TEventType>() where TEventType : new()
		{
			// Exactly one instance exists per event type for the whole app, and it is kept for the
			// life of the process.
			var eventType = typeof(TEventType);

			object item;
			if (_events.TryGetValue(eventType, out item))
			{
               return (TEventType) item;
			}

			// The instance is created on first request, so publishers and subscribers share it
			// whatever order they ask in.
			var typedItem = new TEventType();
			_events[eventType] = typedItem;
			return typedItem;
		}
	}
}
