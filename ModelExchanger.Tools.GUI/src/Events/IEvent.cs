/*
 * Common contract for events passed through the event service; each event exposes a timestamp.
 */
using System;

namespace ModelExchanger.Tools.GUI.Events
{
    public interface IEvent
    {
        DateTime Timestamp { get; }
    }
}
