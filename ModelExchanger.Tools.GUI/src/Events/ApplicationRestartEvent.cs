/*
 * Event that carries only the UTC time at which it was created.
 */
using System;
using GarveNor.Events;

namespace ModelExchanger.Tools.GUI.Events
{
    public class ApplicationRestartEvent : IEvent
    {
        public DateTime Timestamp { get; } = DateTime.UtcNow;
    }
}
