/*
 * Typed publish-subscribe contract; a subscription can be removed by its handle, or by its Id
 * together with the event type, given either generically or at runtime.
 */
using System;

namespace GarveNor.Events
{
    public interface IEventService
    {
        IEventSubscription Subscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent;
        void Unsubscribe(IEventSubscription subscription);
        void Unsubscribe<TEvent>(Guid subscriptionId) where TEvent : class, IEvent;
        void Unsubscribe(Type eventType, Guid subscriptionId);
        void Publish<TEvent>(TEvent e) where TEvent : class, IEvent;
    }
}
