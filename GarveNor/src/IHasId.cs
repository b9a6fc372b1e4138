/*
 * Contract for objects exposing a Guid identifier through a read-only Id.
 */
using System;

namespace GarveNor
{
    public interface IHasId
    {
        Guid Id { get; }
    }
}
