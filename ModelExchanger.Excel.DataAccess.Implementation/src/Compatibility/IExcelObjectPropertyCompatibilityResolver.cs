/*
 * Finds property version adapters for an object type and property name: one for a given
 * compatibility version, or all of them.
 */
using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility
{
    public interface IExcelObjectPropertyCompatibilityResolver
    {
        IExcelObjectPropertyCompatibility ResolveSpecific(Type objectType, string propertyName, Version compatibilityVersion);

        IEnumerable<IExcelObjectPropertyCompatibility> ResolveAll(Type objectType, string propertyName);
    }
}
