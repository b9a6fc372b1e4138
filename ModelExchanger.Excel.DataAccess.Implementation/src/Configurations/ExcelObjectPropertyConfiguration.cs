/*
 * Describes how one property of a model object maps to a spreadsheet column: header text per
 * version, order, format, references by name, read type, import and export flags, and an optional
 * metric/imperial unit conversion. Object configurations create it through Property<TValue>, and
 * most setters return the same instance for chaining. When a sheet is processed, GetHeader picks
 * the header for a unit system and file version. GetPropertyValue reads a value for export and
 * SetPropertyValue writes an imported one; each runs the version compatibility steps and the unit
 * conversion, in mirrored order. The version range starts as the owning object's range and is
 * clamped when that object's range is narrowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using GarveNor.FluentConfiguration;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    public sealed class ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> :
        ObjectPropertyConfiguration<TObject, TValue, TConfiguration>, IExcelObjectPropertyConfiguration
        where TObject : class, Models.Interfaces.IExcelModuleObject
        where TConfiguration : ExcelObjectConfiguration<TObject>
    {
        /// <summary>
        /// Default separator for multiple references. HasReferenceTo always overwrites it, with ';'
        /// again unless another character is given.
        /// </summary>
        public char ReferencesSeparator { get; private set; } = ';';

        /// <summary>
        /// Header entries per version, kept in ascending version order by HasHeader.
        /// GetHeaderConfiguration takes the first entry at or above the requested version.
        /// </summary>
        private readonly List<ExcelObjectPropertyHeaderConfiguration<TObject>> configuredHeaders = new List<ExcelObjectPropertyHeaderConfiguration<TObject>>();

        private bool isUnit = false;

        private bool export = true;

        private bool import = true;

        /// <summary>
        /// Null until HasUnitConfiguration runs, and only read when isUnit is true.
        /// </summary>
        private ExcelObjectUnitPropertyConfiguration<TObject, TValue> unitConfiguration;

        private Type readAsType;

        /// <summary>
        /// Empty by default, so GetCompatibilities finds no steps and values pass through
        /// unchanged.
        /// </summary>
        private IEnumerable<IExcelObjectPropertyCompatibility> compatibilities = new IExcelObjectPropertyCompatibility[0];

        public ExcelObjectPropertyConfiguration(System.Linq.Expressions.Expression<Func<TObject, TValue>> propertyToConfigure, TConfiguration configuration)
            : base(propertyToConfigure, configuration)
        {
            // Every property starts with a header at the newest supported version, built from the
            // property name by AddSpacesBetweenCases. A later HasHeader for that version replaces
            // this text, and headers for older versions are inserted before it.
            HasHeader(propertyInfo.Name.AddSpacesBetweenCases(true));
            // DateTime and DateTime? columns default to a year-month-day pattern. Other types have
            // no format until HasFormat is called.
            Format = propertyInfo.PropertyType == typeof(DateTime) || propertyInfo.PropertyType == typeof(DateTime?) ? "yyyy-MM-dd" : null;
            readAsType = propertyInfo.PropertyType;
            // Copies the owning object's range as it stands now. A later IsVersioned on the object
            // clamps this range.
            MinimumVersion = configuration.MinimumVersion;
            MaximumVersion = configuration.MaximumVersion;
        }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasHeader(string header, Version version)
        {
            // Version compares by value, so a second call for the same version edits the existing
            // entry instead of adding one.
            var existingHeaderConfig = configuredHeaders.SingleOrDefault(x => x.Version == version);
            var headerConfig = existingHeaderConfig ?? new ExcelObjectPropertyHeaderConfiguration<TObject>();
            headerConfig.HasHeader(header).HasVersion(version);
            if (existingHeaderConfig == null)
            {
                // Inserts before the first entry with a higher version. Because the constructor's
                // entry sits at the newest version, an older version finds it and the list stays
                // ascending: with only the newest entry present, adding V1 gives V1, newest.
                var index = configuredHeaders.FindIndex(x => x.Version > headerConfig.Version);
                configuredHeaders.Insert(index >= 0 ? index : 0, headerConfig);
            }
            return this;
        }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasHeader(string header)
        {
            // Without a version, the text applies to the newest supported version and replaces the
            // constructor's default header.
            return HasHeader(header, ExcelConstants.SupportedSafVersions.Last());
        }

        public int Order { get; private set; }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasOrder(int columnOrder)
        {
            Order = columnOrder;
            return this;
        }

        /// <summary>
        /// Takes the column order from a configuration's own Order enum.
        /// </summary>
        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasOrder(Enum columnOrder)
        {
            // Convert.ToInt32 takes the member's numeric value, so a member equal to 3 sets Order
            // to 3. A value outside the int range throws OverflowException.
            return HasOrder(Convert.ToInt32(columnOrder));
        }

        public bool IsVariableColumn { get; private set; }

        public bool IsVariableMasterColumn { get; private set; }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> IsVariable(bool isVariableColumn, bool isMaster = false)
        {
            IsVariableColumn = isVariableColumn;
            // isMaster defaults to false, so IsVariable(true) on its own clears an earlier master
            // flag.
            IsVariableMasterColumn = isMaster;
            return this;
        }

        public Type RefersTo { get; private set; }

        public ReferencesMode ReferenceMode { get; private set; }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasReferenceTo(Type refersTo, ReferencesMode mode = ReferencesMode.ReferencesOne, char multipleReferencesSeparator = ';')
        {
            // Checked before any field is set, so a rejected call leaves the previous reference
            // settings in place.
            if (PropertyType != typeof(string) && PropertyType != typeof(string[]))
            {
                throw new InvalidOperationException("Only properties of type 'string' or 'string[]' are allowed to have a reference to another type (reference by name)");
            }
            RefersTo = refersTo;
            ReferenceMode = mode;
            ReferencesSeparator = multipleReferencesSeparator;
            return this;
        }

        public string Format { get; private set; }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasFormat(string format)
        {
            Format = format;
            return this;
        }

        public bool IsUnit { get { return isUnit; } }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasUnitConfiguration(Action<ExcelObjectUnitPropertyConfiguration<TValue>> config)
        {
            // Runs the caller's setup on a fresh unit configuration that has no object access. It
            // then copies the converters, header texts and flags onto the object-aware one, so the
            // other overload's completeness checks apply unchanged.
            return HasUnitConfiguration(input =>
            {
                var unitConfig = new ExcelObjectUnitPropertyConfiguration<TValue>();
                config(unitConfig);
                input.metricSet = unitConfig.metricSet;
                input.metricGet = unitConfig.metricGet;
                input.metricHeaderUnit = unitConfig.metricHeaderUnit;
                input.imperialSet = unitConfig.imperialSet;
                input.imperialGet = unitConfig.imperialGet;
                input.imperialHeaderUnit = unitConfig.imperialHeaderUnit;
                input.MetricConfigured = unitConfig.MetricConfigured;
                input.ImperialConfigured = unitConfig.ImperialConfigured;
            });
        }

        /// <summary>
        /// Both metric and imperial conversions are required; a configuration missing either one
        /// throws at setup rather than at import time.
        /// </summary>
        // A lambda such as unitConfig => unitConfig.HasUnitHeader(...) fits both overloads; this one takes it.
        [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasUnitConfiguration(Action<ExcelObjectUnitPropertyConfiguration<TObject, TValue>> config)
        {
            // Each call starts over from a fresh unit configuration and drops any earlier one.
            unitConfiguration = new ExcelObjectUnitPropertyConfiguration<TObject, TValue>();
            config(unitConfiguration);

            if (!unitConfiguration.MetricConfigured)
            {
                throw new ModelExchangerException($"HasMetricUnit configuration is missing for property '{PropertyName}' on type '{objectConfiguration.ConfiguredType.Name}'");
            }

            if (!unitConfiguration.ImperialConfigured)
            {
                throw new ModelExchangerException($"HasImperialUnit configuration is missing for property '{PropertyName}' on type '{objectConfiguration.ConfiguredType.Name}'");
            }

            // Set only after both checks pass.
            isUnit = true;

            // Units are always double or double[], no matter the value type. There will always be conversions.
            var isPropertyNullable = Nullable.GetUnderlyingType(typeof(TValue)) != null;
            var isArray = typeof(TValue).IsArray;
            // For example, TValue Length? is read as double?, Length as double, and Length[] as
            // double[]. This overwrites any earlier ShouldBeReadAs, while a later ShouldBeReadAs
            // still wins.
            if (isPropertyNullable)
            {
                readAsType = isArray ? typeof(double?[]) : typeof(double?);
            }
            else
            {
                readAsType = isArray ? typeof(double[]) : typeof(double);
            }

            return this;
        }

        public bool Export { get { return export; } }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldExport(bool export)
        {
            this.export = export;
            return this;
        }

        public bool Import { get { return import; } }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldImport(bool import)
        {
            this.import = import;
            return this;
        }

        public Type ReadAsType { get { return readAsType; } }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldBeReadAs(Type type)
        {
            readAsType = type;
            return this;
        }

        public Version MinimumVersion { get; private set; }

        public Version MaximumVersion { get; private set; }

        /// <summary>
        /// Applies the same bounds checks as the object's IsVersioned, but nothing cascades, and
        /// the range is not compared with the owning object's range.
        /// </summary>
        public void IsVersioned(Version minimum, Version maximum)
        {
            minimum.IsNotNull(nameof(minimum));
            maximum.IsNotNull(nameof(maximum));
            minimum.IsInRange(ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(minimum));
            maximum.IsInRange(ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(maximum));

            if (minimum > maximum)
            {
                // {this} renders through ToString, which names the property, its type and its
                // declaring type.
                throw new ModelExchangerException($"There was an issue configuring {this}",
                    new FluentConfigurationException("The minimum compatibility version must be less than or equal to the maximum compatibility version."));
            }

            MinimumVersion = minimum;

            MaximumVersion = maximum;
        }

        public void IsVersionedFrom(Version minimumVersion)
        {
            IsVersioned(minimumVersion, MaximumVersion);
        }

        public void IsVersionedTo(Version maximumVersion)
        {
            IsVersioned(MinimumVersion, maximumVersion);
        }

        public override string ToString()
        {
            return "PropertyConfiguration for " + propertyInfo.Name + " (" + propertyInfo.PropertyType.Name + ") on " + propertyInfo.DeclaringType.Name;
        }

        public string GetHeader()
        {
            // default(SystemOfUnits) is the enum's zero value, which is then passed to IsDefined
            // like any other unit.
            return GetHeader(default(SystemOfUnits));
        }

        public string GetHeader(SystemOfUnits unit)
        {
            // Without a version, the newest supported header applies.
            return GetHeader(unit, ExcelConstants.SupportedSafVersions.Last());
        }

        public string GetHeader(SystemOfUnits unit, Version compatibilityVersion)
        {
            unit.IsDefined(nameof(unit));

            // The constructor's newest-version entry satisfies any capped request, so a header
            // entry is found here.
            var headerObject = GetHeaderConfiguration(compatibilityVersion);

            // The placeholder is only replaced for unit properties. For example, the header "Span
            // {unit}" with a metric header text of "[m]" returns "Span [m]". A non-unit header
            // containing the placeholder comes back unchanged.
            if (isUnit && headerObject.Header.Contains("{unit}"))
            {
                return headerObject.Header.Replace("{unit}", unitConfiguration.GetHeaderForUnit(unit));
            }

            return headerObject.Header;
        }

        public IExcelObjectPropertyHeaderConfiguration GetHeaderConfiguration(Version compatibilityVersion)
        {
            Version last = ExcelConstants.SupportedSafVersions.Last();
            // A null or too-new version falls back to the newest one. Because the list is
            // ascending, the matching entry's version is the last version in which its text
            // applies. With entries at V1 and newest, a request for V1 or below gets V1's text,
            // and anything above V1 gets the newest text.
            if (compatibilityVersion == null || compatibilityVersion > last)
                compatibilityVersion = last;
            return configuredHeaders.FirstOrDefault(x => x.Version >= compatibilityVersion);
        }

        public IReadOnlyList<IExcelObjectPropertyHeaderConfiguration> GetHeaderConfigurations()
        {
            // Returns the live list behind a read-only interface, so later HasHeader calls show
            // through.
            return configuredHeaders;
        }

        public object GetPropertyValue(object instance, SystemOfUnits unit, Version sourceVersion, Version targetVersion)
        {
            instance.IsNotNull(nameof(instance));
            instance.IsOfType<TObject>(nameof(instance));
            unit.IsDefined(nameof(unit));

            var value = base.GetPropertyValue(instance);

            var compatibilities = GetCompatibilities(sourceVersion, targetVersion);
            if (compatibilities.Any())
            {
                // Compatibility steps see the model's own value type, before any unit conversion,
                // and receive the source version.
                value = ApplyCompatibilities(compatibilities, instance, value, unit, false, sourceVersion);
            }

            if (isUnit)
            {
                // The cast requires the compatibility steps to return a TValue. The unit
                // configuration then turns the quantity into a number in the requested system.
                var ivalue = (TValue)value;
                value = unitConfiguration.GetValueFromUnit((TObject)instance, ivalue, unit);
            }

            return value;
        }

        /// <summary>
        /// On import the order mirrors export. Plain numbers are wrapped into the unit type first,
        /// so compatibility steps see the model's own quantity type, as they do on export. Values
        /// that are already quantities, and null values, are not wrapped.
        /// </summary>
        public void SetPropertyValue(object instance, object value, SystemOfUnits unit, Version sourceVersion, Version targetVersion)
        {
            instance.IsNotNull(nameof(instance));
            instance.IsOfType<TObject>(nameof(instance));
            unit.IsDefined(nameof(unit));

            var currentValue = value;

            // For example, 2.5 read from a sheet is wrapped by CreateUnitFromValue into the
            // model's quantity type for the given unit system before any compatibility step runs.
            if (isUnit && currentValue != null && !(currentValue is IQuantity))
            {
                currentValue = unitConfiguration.CreateUnitFromValue((TObject)instance, currentValue, unit);
            }

            var compatibilities = GetCompatibilities(sourceVersion, targetVersion);
            if (compatibilities.Any())
            {
                // Passing true makes each step run EnsureImportCompatibility instead of its export
                // counterpart.
                currentValue = ApplyCompatibilities(compatibilities, instance, currentValue, unit, true, sourceVersion);
            }

            base.SetPropertyValue(instance, currentValue);
        }

        public ExcelObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasCompatibilities(IEnumerable<IExcelObjectPropertyCompatibility> compatibilities)
        {
            compatibilities.IsNotNull(nameof(compatibilities));
            // Rejects null and empty input. The sequence replaces any earlier one rather than
            // adding to it, and it is stored as given, so it is enumerated again on each read or
            // write.
            compatibilities.HasAtLeastNElements(1, nameof(compatibilities));

            this.compatibilities = compatibilities;

            return this;
        }

        private IExcelObjectPropertyCompatibility[] GetCompatibilities(Version source, Version target)
        {
            // Steps run in the direction of travel. With steps for V2 and V3, going from V3 down
            // to V1 applies V3 then V2, and going up applies V2 then V3; equal versions run none.
            // Which steps qualify is decided by IsCompatibilityFor.
            if (source > target)
            {
                return compatibilities.Where(x => x.IsCompatibilityFor(source, target)).OrderByDescending(x => x.CompatibleWith).ToArray();
            }

            if (source < target)
            {
                return compatibilities.Where(x => x.IsCompatibilityFor(source, target)).OrderBy(x => x.CompatibleWith).ToArray();
            }

            return Array.Empty<IExcelObjectPropertyCompatibility>();
        }

        private object ApplyCompatibilities(IExcelObjectPropertyCompatibility[] compatibilities, object instance, object value, SystemOfUnits units, bool isImport, Version version)
        {
            // Each step's output feeds the next, and every step receives the same source version
            // rather than an intermediate one.
            foreach (var compatibility in compatibilities)
            {
                value = isImport ? compatibility.EnsureImportCompatibility(instance, value, units, version) :
                    compatibility.EnsureExportCompatibility(instance, value, units, version);
            }

            return value;
        }
    }
}
