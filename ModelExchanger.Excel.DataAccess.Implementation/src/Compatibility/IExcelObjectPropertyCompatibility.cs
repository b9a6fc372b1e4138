/*
 * Describes an adapter for one property of one Excel object type. It reports the file versions it
 * covers and converts that property's value when exporting to a target version or importing from a
 * source version, using the unit system.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility
{
    public interface IExcelObjectPropertyCompatibility
    {
        Type ObjectType { get; }

        string PropertyName { get; }

        Type PropertyType { get; }

        Version CompatibleWith { get; }

        Version MinimumVersion { get; }

        Version MaximumVersion { get; }

        /// <summary>
        /// Source and target versions are passed together, so an adapter can decide whether it
        /// applies to a particular version pair.
        /// </summary>
        bool IsCompatibilityFor(Version sourceVersion, Version targetVersion);

        object EnsureExportCompatibility(object instance, object value, SystemOfUnits unitSystem, Version targetVersion);

        object EnsureImportCompatibility(object instance, object value, SystemOfUnits unitSystem, Version sourceVersion);
    }
}
