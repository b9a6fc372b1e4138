/*
 * Publish-subscribe contract keyed by event type: subscribers register callbacks for an event
 * class and then receive the instances of it that are published.
 */
using System;
using ModelExchanger.Tools.GUI.Events;

namespace ModelExchanger.Tools.GUI.Services.Interfaces
{
    public interface IEventService
    {
        void Subscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent;

        void Unsubscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent;

        void Publish<TEvent>(TEvent e) where TEvent : class, IEvent;
    }
}
