/*
 * Represents one subscription handle, identified by a fresh Guid and the IEvent type it was
 * created for. Disposing the handle asks the service to unsubscribe that type and Id pair.
 */
using System;
using GarveNor.CodeContracts;

namespace GarveNor.Events
{
  public sealed class EventSubscription : IEventSubscription, IDisposable
  {
    private readonly IEventService service;

    public EventSubscription(IEventService service, Type eventType)
    {
      this.service = Guard.IsNotNull(service, nameof(service));
      Guard.IsNotNull(eventType, nameof(eventType));

      //this will thrown an exception if eventType isn't a type of IEvent
      EventType = Guard.IsAssignableTo<IEvent>(eventType, nameof(EventType));
      Id = Guid.NewGuid();
    }

    public Guid Id { get; }

    public Type EventType { get; }

    #region IDisposable Support

    /// <summary>
    /// Set after the first Dispose, so later calls do nothing.
    /// </summary>
    private bool disposedValue = false; // To detect redundant calls

    private void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          service.Unsubscribe(EventType, Id);
        }

        disposedValue = true;
      }
    }

    public void Dispose()
    {
      Dispose(true);
    }

    #endregion
  }
}
