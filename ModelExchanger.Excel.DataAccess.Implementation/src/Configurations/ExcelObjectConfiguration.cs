/*
 * Holds the worksheet-level settings for one model object type and is the fluent entry point for
 * its column configurations. The defaults come from the type itself and from ExcelConstants:
 * worksheet name, order, import and export flags, and a supported version range. The Has, Should
 * and IsVersioned methods override these defaults. Property<TValue> creates or reuses one
 * ExcelObjectPropertyConfiguration per property. Each new one copies the object's current version
 * range, so calling IsVersioned later also clamps the properties already created.
 */
using System;
using System.Linq;

using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using GarveNor.FluentConfiguration;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    public abstract class ExcelObjectConfiguration<TObject> :
        ObjectConfiguration<IExcelObjectPropertyConfiguration>, IExcelObjectConfiguration
        where TObject : class, Models.Interfaces.IExcelModuleObject
    {
        /// <summary>
        /// The default sheet name is the type name without generic arguments, with its first five
        /// characters dropped. A type name shorter than five characters makes construction throw.
        /// </summary>
        public string Worksheet { get; private set; } = typeof(TObject).GetTypeNameWithoutGenerics().Substring(5);

        /// <summary>
        /// Uses the numeric value of the ExcelWorksheetEnum member whose name equals the full type
        /// name, without the five-character cut used for Worksheet. A type with no matching member
        /// gets -1.
        /// </summary>
        public int WorksheetOrder { get; private set; } = Enum.GetNames(typeof(ExcelWorksheetEnum)).Any(x => x == typeof(TObject).GetTypeNameWithoutGenerics()) ?
            (int)Enum.Parse(typeof(ExcelWorksheetEnum), typeof(TObject).GetTypeNameWithoutGenerics()) : -1;

        public bool Export { get; private set; } = true;

        public bool Import { get; private set; } = true;

        /// <summary>
        /// The default range runs from the first to the last entry of SupportedSafVersions, the
        /// same bounds that IsVersioned enforces.
        /// </summary>
        public Version MinimumVersion { get; private set; } = ExcelConstants.SupportedSafVersions.First();

        public Version MaximumVersion { get; private set; } = ExcelConstants.SupportedSafVersions.Last();

        public ExcelObjectConfiguration()
            : base(typeof(TObject))
        {
        }

        public void HasWorksheetName(string worksheetName)
        {
            Worksheet = worksheetName.IsNotNullOrWhiteSpace(nameof(worksheetName));
        }

        public void HasWorksheetOrder(ExcelWorksheetEnum order)
        {
            // Both HasWorksheetOrder overloads store the integer value in the same property, so a
            // results-sheet order and a main-sheet order compare as plain numbers.
            WorksheetOrder = (int)order.IsDefined(nameof(order));
        }

        public void HasWorksheetOrder(ExcelResultsWorksheetEnum order)
        {
            WorksheetOrder = (int)order.IsDefined(nameof(order));
        }

        public void HasWorksheetType(ExcelWorksheetType type)
        {
            WorksheetType = type.IsDefined(nameof(type));
        }

        /// <summary>
        /// Stays at the enum's zero value until HasWorksheetType is called.
        /// </summary>
        public ExcelWorksheetType WorksheetType { get; private set; }

        public void ShouldExport(bool export)
        {
            Export = export;
        }

        public void ShouldImport(bool import)
        {
            Import = import;
        }

        public void IsVersioned(Version minimum, Version maximum)
        {
            minimum.IsNotNull(nameof(minimum));
            maximum.IsNotNull(nameof(maximum));

            minimum.IsInRange(ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(minimum));
            maximum.IsInRange(ExcelConstants.SupportedSafVersions.First(), ExcelConstants.SupportedSafVersions.Last(), nameof(maximum));

            // Equal bounds pass, which limits the object to a single version.
            if (minimum > maximum)
            {
                throw new ModelExchangerException($"There was an issue configuring {this}",
                    new FluentConfigurationException("The minimum compatibility version must be less than or equal to the maximum compatibility version."));
            }

            MinimumVersion = minimum;

            MaximumVersion = maximum;

            // Clamps properties configured earlier into the new range. For example, a property
            // spanning V1–V4 becomes V2–V3 when the new range is V2–V3. The property calls
            // validate against the property's other bound, so a property lying wholly outside the
            // new range makes them throw.
            foreach (var property in Properties)
            {
                if (property.MinimumVersion < minimum)
                {
                    property.IsVersionedFrom(minimum);
                }

                if (property.MaximumVersion > maximum)
                {
                    property.IsVersionedTo(maximum);
                }
            }
        }

        public void IsVersionedFrom(Version minimum)
        {
            // Keeps the current maximum, so the full validation and property clamping of
            // IsVersioned still run.
            IsVersioned(minimum, MaximumVersion);
        }

        public void IsVersionedTo(Version maximum)
        {
            IsVersioned(MinimumVersion, maximum);
        }

        /// <summary>
        /// Repeated calls for the same property return the first configuration, so settings chained
        /// in separate calls accumulate on one object.
        /// </summary>
        public ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>> Property<TValue>(
            System.Linq.Expressions.Expression<Func<TObject, TValue>> propertyToConfigure)
        {
            var config = new ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>>(propertyToConfigure, this);

            // Matching relies on the base configuration's Equals. When a match exists, the freshly
            // built config is discarded.
            var existingConfig = (ExcelObjectPropertyConfiguration<TObject, TValue, ExcelObjectConfiguration<TObject>>)ConfiguredProperties.
                SingleOrDefault(x => x.Equals(config));

            if (existingConfig == null)
            {
                ConfiguredProperties.Add(config);
                return config;
            }

            return existingConfig;
        }

        protected void ConfigureLengthUnitWithMetersAndFeet(ExcelObjectUnitPropertyConfiguration<Length> unitConfig)
        {
            // Sets both the metric and imperial sides, so HasUnitConfiguration's completeness
            // checks pass. Incoming values are cast to double before becoming a Length, and "[m]"
            // and "[ft]" are given as the header unit texts.
            unitConfig.HasMetricUnit(unit => unit.Meters, value => Length.FromMeters((double)value), "[m]");

            unitConfig.HasImperialUnit(unit => unit.Feet, value => Length.FromFeet((double)value), "[ft]");
        }
    }
}
