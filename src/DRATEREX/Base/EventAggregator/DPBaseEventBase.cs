using System.Collections.Generic;

namespace DRATEREX.Base.EventAggregator
{
    /// <summary>
    /// This class is the base class for non-generic events
    /// that do not need parameters. The event is fired with
    /// <see cref="Publish()"/> and subscribed too with
    /// <see cref="Subscribe(DPBaseEventBase.EventAction)"/>.
    /// </summary>
    public abstract class DPBaseEventBase
    {
        /// <summary>
        /// This list contains a list of subscriptions for the event.
        /// </summary>
        List<EventAction> _subscriptions = new List<EventAction>();

        protected DPBaseEventBase()
        {
        }

        /// <summary>
        /// This delegate is invoked when the event is fired,
        /// and is a delegate for a non-generic <see cref="DPBaseEventBase"/>.
        /// </summary>
        public delegate void EventAction();

        /// <summary>
        /// This method subscribes a target to the event.
        /// </summary>
        /// <param name="action">The delegate to invoke.</param>
        public void Subscribe(EventAction action)
        {
            // Removing first keeps a delegate from being listed twice, so subscribing again only
            // moves it to the end and it still runs once per publish.
            _subscriptions.Remove(action);
            _subscriptions.Add(action);
        }

        /// <summary>
        /// This method removes a subscription to the event.
        /// </summary>
        /// <param name="action">The method to invoke.</param>
        public void Unsubscribe(EventAction action)
        {
            _subscriptions.Remove(action);
        }

        /// <summary>
        /// This method will publish this instance of the event and
        /// call the subscriptions.
        /// </summary>
        public void Publish()
        {
            // Subscribers run in subscription order. The count is read on each pass, so a handler
            // that subscribes during a publish is also called in that same publish, and one that
            // removes an earlier entry makes the next one get skipped.
            for (int index = 0; index < _subscriptions.Count; ++index)
            {
                // An exception in a handler stops the loop and goes back to the publisher, and the
                // remaining subscribers are not called.
                _subscriptions[index].Invoke();
            }
        }
    }

    /// <summary>
	/// This abstract class represents a strongly typed base
    /// class for events. Each event has an argument that is
    /// passed in by <see cref="Publish(T)"/> method.
	/// </summary>
    /// <typeparam name="T">The type of the argument that is
    /// sent to the subscribers.</typeparam>
    public abstract class DPBaseEventBase<T>
    {
        List<EventAction> _subscriptions = new List<EventAction>();

        protected DPBaseEventBase()
        {
        }

        /// <summary>
        /// This delegate is the invoked delegate when an event
        /// is published.
        /// </summary>
        /// <param name="arg">The argument passed to subscribers.</param>
        public delegate void EventAction(T arg);

        /// <summary>
        /// This method subscribes an method to the event.
        /// </summary>
        /// <param name="action">The method to be invoked.</param>
        public void Subscribe(EventAction action)
        {
            // Same rule as the non-generic event: a delegate is held at most once, and subscribing
            // again moves it to the end.
            _subscriptions.Remove(action);
            _subscriptions.Add(action);
        }

        /// <summary>
        /// This method removes a subscription to the event.
        /// </summary>
        /// <param name="action">The method to be removed.</param>
        public void Unsubscribe(EventAction action)
        {
            _subscriptions.Remove(action);
        }

        /// <summary>
        /// This method gets called when the event is published.
        /// All of the methods subscribing to this event are invoked.
        /// </summary>
        /// <param name="arg">The argument that will be sent to all
        /// subscribers to this event.</param>
        public void Publish(T arg)
        {
            // Every subscriber gets the same argument, in subscription order, with the same rules
            // for changes made during a publish.
            for (int index = 0; index < _subscriptions.Count; ++index)
            {
                _subscriptions[index].Invoke(arg);
            }
        }
    }

    /// <summary>
    /// Strongly typed base class for events with two arguments,
    /// passed in by <see cref="Publish(T1, T2)"/>.
    /// </summary>
    public abstract class DPBaseEventBase<T1, T2>
    {
        List<EventAction> _subscriptions = new List<EventAction>();

        protected DPBaseEventBase()
        {
        }

        public delegate void EventAction(T1 arg1, T2 arg2);

        public void Subscribe(EventAction action)
        {
            // Same rule as the other events: a delegate is held at most once.
            _subscriptions.Remove(action);
            _subscriptions.Add(action);
        }

        public void Unsubscribe(EventAction action)
        {
            _subscriptions.Remove(action);
        }

        public void Publish(T1 arg1, T2 arg2)
        {
            for (int index = 0; index < _subscriptions.Count; ++index)
            {
                _subscriptions[index].Invoke(arg1, arg2);
            }
        }
    }
}
