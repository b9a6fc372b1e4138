/*
 * Event with no data whose Timestamp reports the current UTC time each time it is read.
 */
using System;

namespace ModelExchanger.Tools.GUI.Events
{
    public class CanImportBeValidatedChangedEvent : IEvent
    {
        public DateTime Timestamp => DateTime.UtcNow;
    }
}
