/*
 * Services implement this to list every enum value they handle, which lets a multi-enum factory
 * pick them.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace GarveNor.IOC.Patterns
{
    public interface IServiceForMultiEnum<out TEnum> where TEnum : Enum
    {
        IReadOnlyCollection<TEnum> Supports { get; }
    }
}
