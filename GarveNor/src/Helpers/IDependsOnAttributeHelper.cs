/*
 * Reads DependsOnAttribute from types and builds a queue of types from their declared
 * dependencies.
 */
using System;
using System.Collections.Generic;
using GarveNor.Attributes;

namespace GarveNor.Helpers
{
    public interface IDependsOnAttributeHelper
    {
        Queue<Type> GetTypeDependencyTree(IEnumerable<Type> types);
        DependsOnAttribute GetDependencyInformationFromType(Type t);
    }
}
