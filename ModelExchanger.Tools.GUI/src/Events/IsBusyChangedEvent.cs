/*
 * Event announcing a change in the busy state together with a status text; a null, empty or
 * whitespace status becomes "Working...", and the timestamp is fixed when the event is created.
 */
using System;
using GarveNor.Events;

namespace ModelExchanger.Tools.GUI.Events
{
    public class IsBusyChangedEvent : IEvent
    {
        public IsBusyChangedEvent(bool value, string status = "Working...")
        {
            this.Value = value;
            this.Status = string.IsNullOrWhiteSpace(status) ? "Working..." : status;
        }
    
        public DateTime Timestamp { get; } = DateTime.UtcNow;

        public bool Value { get; }
        
        public string Status { get; }
    }
}
