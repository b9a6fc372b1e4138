/*
 * Reads and writes one configured property on an untyped instance, and exposes its type, name and
 * expression text.
 */
using System;

namespace GarveNor.FluentConfiguration
{
    public interface IObjectPropertyConfiguration
    {
        object GetPropertyValue(object instance);
        void SetPropertyValue(object instance, object value);
        Type PropertyType { get; }
        string PropertyName { get; }
        string PropertyExpression { get; }
    }
}
