using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace GarveNor.Events
{
  /// <summary>
  /// Keyed by event type, then by subscription id. It has no locking and is not safe for concurrent
  /// use.
  /// </summary>
  public sealed class EventService : IEventService
  {
    private readonly Dictionary<Type, Dictionary<Guid, object>> registrations = new Dictionary<Type, Dictionary<Guid, object>>();

    public IEventSubscription Subscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent
    {
      Guard.IsNotNull(callback, nameof(callback));

      //immediately add the TEvent entry if its not been added yet
      if (!registrations.ContainsKey(typeof(TEvent)))
      {
        registrations.Add(typeof(TEvent), new Dictionary<Guid, object>());
      }

      var subscription = new EventSubscription(this, typeof(TEvent));

      //for each entry add the new key to the Dictionary<TEvent, Dictionary<Guid, object>>.Value
      registrations[typeof(TEvent)].Add(subscription.Id, callback);

      return subscription;
    }

    public void Unsubscribe(IEventSubscription subscription)
    {
      Guard.IsNotNull(subscription, nameof(subscription));

      Unsubscribe(subscription.EventType, subscription.Id);
    }

    public void Unsubscribe<TEvent>(Guid subscriptionId) where TEvent : class, IEvent
    {
      Unsubscribe(typeof(TEvent), subscriptionId);
    }

    public void Unsubscribe(Type eventType, Guid subscriptionId)
    {
      Guard.IsNotNull(eventType, nameof(eventType));
      // An empty Guid is rejected; an unknown id returns quietly.
      Guard.IsNotEmpty(subscriptionId, nameof(subscriptionId));

      //verify the type is registered
      if (!registrations.ContainsKey(eventType))
        return;

      //verify the subscriptionid is still present and listed for the given event type
      if (!registrations[eventType].ContainsKey(subscriptionId))
        return;

      //remove the subscription
      registrations[eventType].Remove(subscriptionId);
    }

    /// <summary>
    /// Only exact TEvent matches are dispatched; handlers of base types are not called.
    /// </summary>
    public void Publish<TEvent>(TEvent e) where TEvent : class, IEvent
    {
      Guard.IsNotNull(e, nameof(e));

      //nothing to do when no one has subscribed to TEvent yet
      if (!registrations.ContainsKey(typeof(TEvent)))
      {
        return;
      }

      var handlers = registrations[typeof(TEvent)];
      if (handlers.Count == 0)
        return;

      // Handlers are called from a copy, so one that subscribes or unsubscribes while this loop runs
      // does not change the set being called for this publish.
      foreach (var handler in new List<KeyValuePair<Guid, object>>(handlers))
      {
        var action = (Action<TEvent>) handler.Value;
        action(e);
      }
    }
  }
}
