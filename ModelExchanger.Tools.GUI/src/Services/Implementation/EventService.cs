/*
 * Routes events between in-process subscribers: Subscribe appends a callback to a list keyed by
 * the event's type argument, Unsubscribe removes it, and Publish calls each callback stored under
 * that key, casting it back from object.
 */
using GarveNor.CodeContracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Tools.GUI.Services.Implementation
{
    public class EventService : IEventService
    {
        public void Subscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent
        {
            callback.IsNotNull(nameof(callback));

            if (!subscriptions.ContainsKey(typeof(TEvent)))
                subscriptions.Add(
                    typeof(TEvent),
                    new List<object>()
                );

            var callbacks = subscriptions[typeof(TEvent)];
            // Duplicates are kept, so a callback subscribed twice runs twice per publish.
            callbacks.Add(callback);
        }

        public void Unsubscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent
        {
            callback.IsNotNull(nameof(callback));

            var callbacks = subscriptions[typeof(TEvent)];
            callbacks.Remove(callback);
        }

        public void Publish<TEvent>(TEvent e) where TEvent : class, IEvent
        {
            e.IsNotNull(nameof(e));

            // The key is the generic argument, not the runtime type of e, so subscribers to a base
            // event type are not reached.
            if (!subscriptions.ContainsKey(typeof(TEvent)))
                return;

            // Copying the list first lets callbacks subscribe or unsubscribe during dispatch
            // without breaking the loop.
            var callbacks = subscriptions[typeof(TEvent)].ToList();
            foreach (var callback in callbacks)
                ((Action<TEvent>)callback).Invoke(e);
        }

        #region Fields

        private readonly Dictionary<Type, List<object>> subscriptions = new Dictionary<Type, List<object>>();

        #endregion
    }
}
