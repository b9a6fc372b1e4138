/*
 * Looks up property compatibility rules from an injected set by exact object type and property
 * name. ResolveAll returns the matches sorted by CompatibleWith in ascending order, as a new array
 * on each call. ResolveSpecific returns the first match whose CompatibleWith equals the requested
 * version, or null when none does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility
{
    public sealed class ExcelObjectPropertyCompatibilityResolver : IExcelObjectPropertyCompatibilityResolver
    {
        private readonly IEnumerable<IExcelObjectPropertyCompatibility> compatibilities;

        public ExcelObjectPropertyCompatibilityResolver(IEnumerable<IExcelObjectPropertyCompatibility> compatibilities)
        {
            this.compatibilities = compatibilities;
        }

        public IExcelObjectPropertyCompatibility ResolveSpecific(Type objectType, string propertyName, Version compatibilityVersion) => ResolveAll(objectType, propertyName).FirstOrDefault(compatibility => compatibility.CompatibleWith == compatibilityVersion);

        /// <summary>
        /// Types are matched by equality, so a rule registered for a base type is not returned for
        /// a derived type.
        /// </summary>
        public IEnumerable<IExcelObjectPropertyCompatibility> ResolveAll(Type objectType, string propertyName) =>
            compatibilities
                .Where(compatibility => compatibility.ObjectType == objectType && compatibility.PropertyName == propertyName)
                .OrderBy(compatibility => compatibility.CompatibleWith)
                .ToArray();
    }
}
