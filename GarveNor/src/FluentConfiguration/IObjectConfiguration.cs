/*
 * Describes one configured type, its property configurations, and the types it depends on.
 */
using System;
using System.Collections.Generic;

namespace GarveNor.FluentConfiguration
{
    public interface IObjectConfiguration<out TPropertyConfiguration>
    {
        Type ConfiguredType { get; }
        IReadOnlyList<TPropertyConfiguration> Properties { get; }
        IReadOnlyList<Type> DependsOn();
    }
}
