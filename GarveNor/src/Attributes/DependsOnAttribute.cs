/*
 * Marks a type with the types it depends on, keeping them as given; marked obsolete.
 */
using System;

namespace GarveNor.Attributes
{
    [Obsolete("Please use the new Fluent Configuration API instead.")]
    public class DependsOnAttribute : Attribute
    {
        public DependsOnAttribute(params Type[] dependsOnTypes)
        {
            DependsOnTypes = dependsOnTypes;
        }

        public Type[] DependsOnTypes { get; }
    }
}
