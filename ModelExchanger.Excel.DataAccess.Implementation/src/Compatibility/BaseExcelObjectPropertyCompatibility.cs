/*
 * Converts one property of one Excel object type between file-format versions during export and
 * import. A subclass names the property and the version it belongs to (CompatibleWith).
 * MinimumVersion and MaximumVersion default to that version and to the last entry of
 * ExcelConstants.SupportedSafVersions, and together they mark the span where no conversion is
 * needed. IsCompatibilityFor tells whether a move between two versions crosses that span. The two
 * Ensure methods either return the value untouched or pass it to an upgrade or downgrade hook,
 * whose defaults only type-check and cast.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility
{
    [PublicAPI]
    public abstract class BaseExcelObjectPropertyCompatibility<TObject, TValue> : IExcelObjectPropertyCompatibility where TObject : ExcelObjectBase
    {
        public abstract string PropertyName { get; }

        public abstract Version CompatibleWith { get; }

        public Type ObjectType => typeof(TObject);

        public Type PropertyType => typeof(TValue);

        public virtual Version MinimumVersion => CompatibleWith;

        public virtual Version MaximumVersion => ExcelConstants.SupportedSafVersions.Last();

        public bool IsCompatibilityFor(Version sourceVersion, Version targetVersion)
        {
            var isCompatibility = false;
            // When both versions lie inside the span, the rule does not apply. Otherwise the
            // direction decides: moving up, the source must be below the span and the target must
            // reach it; moving down, the source must be above it. Example with Minimum, Maximum
            // and CompatibleWith all 1.0.6: source 1.0.5 and target 1.0.6 fall outside the span
            // and move upward with no range, and 1.0.5 < 1.0.6 <= 1.0.6 gives true.
            if (MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion && MinimumVersion <= targetVersion && targetVersion <= MaximumVersion)
            {
                isCompatibility = false;
            }
            else
            {
                // A range exists only when the bounds differ; with a single version the tests use
                // CompatibleWith alone.
                var hasCompatibilityRange = MinimumVersion != MaximumVersion;
                if (sourceVersion < targetVersion)
                {
                    if (hasCompatibilityRange)
                        isCompatibility = sourceVersion < MinimumVersion && (MaximumVersion <= targetVersion || CompatibleWith <= targetVersion);
                    else
                        isCompatibility = sourceVersion < CompatibleWith && CompatibleWith <= targetVersion;
                }
                else
                {
                    if (hasCompatibilityRange)
                        isCompatibility = sourceVersion > MaximumVersion && (MinimumVersion >= targetVersion || MaximumVersion >= targetVersion);
                    else
                        isCompatibility = sourceVersion > CompatibleWith && CompatibleWith >= targetVersion;
                }
            }

            return isCompatibility;
        }

        #region Export Compatibility

        /// <summary>
        /// instance must be non-null and a TObject; it is handed to the hooks so they can read or
        /// write other properties of the same object.
        /// </summary>
        public object EnsureExportCompatibility(object instance, object value, SystemOfUnits unitSystem, Version sourceVersion)
        {
            Guard.IsNotNull(instance, nameof(instance));
            var excelStructuralCurveMember = Guard.IsOfType<TObject>(instance, nameof(instance));

            // A value written for CompatibleWith itself or for any version inside the span needs
            // no conversion. Any other source at or below CompatibleWith is upgraded and one above
            // it is downgraded; e.g. with CompatibleWith 1.0.6 and span 1.0.6 to 1.0.7, source
            // 1.0.5 goes to ExportUpgrade.
            if (sourceVersion == CompatibleWith || (MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion))
                return value;

            if (sourceVersion <= CompatibleWith)
                return ExportUpgrade(excelStructuralCurveMember, value, unitSystem);
            else
                return ExportDowngrade(excelStructuralCurveMember, value, unitSystem);
        }

        [CanBeNull]
        protected virtual TValue ExportUpgrade(TObject instance, object value, SystemOfUnits unitSystem)
        {
            // Default hook: a null is accepted only when TValue is a Nullable<T>, and it comes
            // back as null; any other value must pass Guard.IsOfType for TValue and is returned
            // cast, otherwise unchanged.
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default;

            Guard.IsOfType(typeof(TValue), value, nameof(value));
            return (TValue)value;
        }

        [CanBeNull]
        protected virtual TValue ExportDowngrade(TObject instance, object value, SystemOfUnits unitSystem)
        {
            // Same pass-through as ExportUpgrade; subclasses override the hooks they need to
            // convert.
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default;

            Guard.IsOfType(typeof(TValue), value, nameof(value));
            return (TValue)value;
        }

        #endregion

        #region import Compatibility

        public object EnsureImportCompatibility(object instance, object value, SystemOfUnits unitSystem, Version sourceVersion)
        {
            Guard.IsNotNull(instance, nameof(instance));
            var excelStructuralCurveMember = Guard.IsOfType<TObject>(instance, nameof(instance));

            // Same routing as export: a source above CompatibleWith is downgraded, and any other
            // source outside the span is upgraded.
            if (sourceVersion == CompatibleWith || (MinimumVersion <= sourceVersion && sourceVersion <= MaximumVersion))
                return value;

            if (sourceVersion > CompatibleWith)
                return ImportDowngrade(excelStructuralCurveMember, value, unitSystem);
            else
                return ImportUpgrade(excelStructuralCurveMember, value, unitSystem);
        }

        [CanBeNull]
        protected virtual TValue ImportUpgrade(TObject instance, object value, SystemOfUnits unitSystem)
        {
            // Same default pass-through as the export hooks.
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default;

            Guard.IsOfType(typeof(TValue), value, nameof(value));
            return (TValue)value;
        }

        [CanBeNull]
        protected virtual TValue ImportDowngrade(TObject instance, object value, SystemOfUnits unitSystem)
        {
            if (value == null && Nullable.GetUnderlyingType(typeof(TValue)) != null)
                return default;

            Guard.IsOfType(typeof(TValue), value, nameof(value));
            return (TValue)value;
        }

        #endregion
    }
}
