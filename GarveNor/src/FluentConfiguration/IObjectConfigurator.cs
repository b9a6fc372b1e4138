/*
 * Looks up object configurations by type, lists the configured types, and returns their dependency
 * information as a queue.
 */
using System;
using System.Collections.Generic;

namespace GarveNor.FluentConfiguration
{
    public interface IObjectConfigurator<out T> where T : IObjectConfiguration<IObjectPropertyConfiguration>
    {
        T GetConfiguration(Type t);
        IReadOnlyList<Type> GetConfiguredTypes();
        Queue<Type> GetTypeDependencyTree();
        bool HasConfigurationFor(Type t);
    }
}
