/*
 * Base for events that records each instance's UTC creation time.
 */
using System;

namespace GarveNor.Events
{
  public abstract class BaseEvent : IEvent
  {
    public DateTime Timestamp { get; } = DateTime.UtcNow;
  }
}
