/*
 * Contract for events, each carrying the time it was stamped.
 */
using System;

namespace GarveNor.Events
{
    public interface IEvent
    {
        DateTime Timestamp { get; }
    }
}
