/*
 * Disposable handle pairing a subscription's Id with its event type.
 */
using System;

namespace GarveNor.Events
{
    public interface IEventSubscription : IDisposable
    {
        Guid Id { get; }
        Type EventType { get; }
    }
}
