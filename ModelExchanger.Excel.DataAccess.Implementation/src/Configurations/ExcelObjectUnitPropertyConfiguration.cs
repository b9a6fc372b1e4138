namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations
{
    #region - Using Directives -

    using System;

    using AnalysisDataModel.Enums;

    using GarveNor.CodeContracts;

    using Models.Interfaces;

    #endregion

    /// <summary>
    /// Represents a configuration of measurement unit owned by object property.
    /// </summary>
    public class ExcelObjectUnitPropertyConfiguration<TObject, TValue>
        where TObject : class, IExcelModuleObject
    {
        #region - Properties and Indexers -

        /// <summary>
        /// Each get/set pair converts between the property value and the plain cell value for one
        /// system of units; they stay null until that system is configured.
        /// </summary>
        internal Func<TObject, TValue, object> metricGet = null;
        internal Func<TObject, object, TValue> metricSet = null;
        internal string metricHeaderUnit = null;

        internal Func<TObject, TValue, object> imperialGet = null;
        internal Func<TObject, object, TValue> imperialSet = null;
        internal string imperialHeaderUnit = null;

        /// <summary>
        /// Gets a value indicating whether this <see cref="ExcelObjectUnitPropertyConfiguration{TObject, TValue}"/> is whether the metric system of unit is configured.
        /// </summary>
        /// <value>
        ///   <c>true</c> if metric; otherwise, <c>false</c>.
        /// </value>
        public bool MetricConfigured { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ExcelObjectUnitPropertyConfiguration{TObject, TValue}"/> is whether the imperial system of unit is configured.
        /// </summary>
        /// <value>
        ///   <c>true</c> if imperial; otherwise, <c>false</c>.
        /// </value>
        public bool ImperialConfigured { get; internal set; }

        #endregion

        #region - Methods -

        /// <summary>
        /// Defines the metric unit from function in order to properly extract data.
        /// </summary>
        /// <param name="getUnitValue">The method that extracts data from given unit driven by object.</param>
        /// <param name="setUnitValue">The function that creates unit from value.</param>
        /// <param name="headerUnit">The unit header.</param>
        /// <returns></returns>
        public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasMetricUnit(Func<TObject, TValue, object> getUnitValue, Func<TObject, object, TValue> setUnitValue, string headerUnit)
        {
            // All three arguments are checked in order, so a null header unit throws after the two
            // delegates are already stored, and MetricConfigured is left false.
            this.metricGet = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
            this.metricSet = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));
            this.metricHeaderUnit = Guard.IsNotNull(headerUnit, nameof(headerUnit));
            this.MetricConfigured = true;

            return this;
        }

        /// <summary>
        /// Defines the imperial unit from function in order to properly extract data.
        /// </summary>
        /// <param name="getUnitValue">The method that extracts data from given unit driven by object.</param>
        /// <param name="setUnitValue">The function that creates unit from value.</param>
        /// <param name="headerUnit">The unit header.</param>
        /// <returns></returns>
        public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasImperialUnit(Func<TObject, TValue, object> getUnitValue, Func<TObject, object, TValue> setUnitValue, string headerUnit)
        {
            // As with the metric setup, a null header unit throws after the delegates are stored,
            // and ImperialConfigured is left false.
            this.imperialGet = Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
            this.imperialSet = Guard.IsNotNull(setUnitValue, nameof(setUnitValue));
            this.imperialHeaderUnit = Guard.IsNotNull(headerUnit, nameof(headerUnit));
            this.ImperialConfigured = true;

            return this;
        }

        /// <summary>
        /// Creates the unit from value.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public TValue CreateUnitFromValue(TObject instance, object value, SystemOfUnits unit)
        {
            TValue result = default(TValue);

            // Calling this for a system whose set delegate was never configured fails with a null
            // delegate call, so check MetricConfigured or ImperialConfigured first.
            switch (unit)
            {
                case SystemOfUnits.Metric:
                    // The raw cell value is handed to the delegate unchanged; any parsing or unit
                    // construction is the delegate's job.
                    result = this.metricSet(instance, value);
                    break;

                case SystemOfUnits.Imperial:
                    result = this.imperialSet(instance, value);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
            }

            return result;
        }

        /// <summary>
        /// Gets the value from unit.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public object GetValueFromUnit(TObject instance, TValue value, SystemOfUnits unit)
        {
            // A null value gives a null cell without calling any delegate, so get delegates never
            // receive null; for a non-nullable value type this check is always false.
            if (value == null)
            {
                return null;
            }

            switch (unit)
            {
                case SystemOfUnits.Metric:
                    return this.metricGet(instance, value);

                case SystemOfUnits.Imperial:
                    return this.imperialGet(instance, value);

                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
            }
        }

        /// <summary>
        /// Defines the value with unit header for both metric and imperial system.
        /// </summary>
        /// <param name="metricHeader">The metric header.</param>
        /// <param name="imperialHeader">The imperial header.</param>
        /// <returns></returns>
        public ExcelObjectUnitPropertyConfiguration<TObject, TValue> HasUnitHeader(string metricHeader, string imperialHeader)
        {
            // This overwrites any delegates set by HasMetricUnit or HasImperialUnit, leaving only
            // the unit text in the header and no numeric conversion.
            this.metricHeaderUnit = metricHeader;
            this.metricGet = (instance, input) => input;
            // A direct cast, so the cell value must already be a TValue or a boxed TValue; a
            // number of another type, such as double for int, throws InvalidCastException.
            this.metricSet = (instance, input) => (TValue)input;

            this.imperialHeaderUnit = imperialHeader;
            this.imperialGet = (instance, input) => input;
            this.imperialSet = (instance, input) => (TValue)input;

            this.MetricConfigured = true;
            this.ImperialConfigured = true;

            return this;
        }

        /// <summary>
        /// Gets the header for unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public string GetHeaderForUnit(SystemOfUnits unit)
        {
            switch (unit)
            {
                case SystemOfUnits.Metric:
                    // Returns null when the metric system was never configured.
                    return this.metricHeaderUnit;

                case SystemOfUnits.Imperial:
                    return this.imperialHeaderUnit;

                default:
                    throw new ArgumentOutOfRangeException(nameof(unit), unit, null);
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents a configuration of measurement unit owned by object property.
    /// </summary>
    public sealed class ExcelObjectUnitPropertyConfiguration<TValue> : ExcelObjectUnitPropertyConfiguration<IExcelModuleObject, TValue>
    {
        /// <summary>
        /// Defines the metric unit from function in order to properly extract data.
        /// </summary>
        /// <param name="getUnitValue">The method that extracts data from given unit driven by object.</param>
        /// <param name="setUnitValue">The function that creates unit from value.</param>
        /// <param name="headerUnit">The unit header.</param>
        public ExcelObjectUnitPropertyConfiguration<TValue> HasMetricUnit(Func<TValue, object> getUnitValue, Func<object, TValue> setUnitValue, string headerUnit)
        {
            // The wrapped delegates are checked here because the lambdas built below are never
            // null, so the base checks could no longer catch a null.
            Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
            Guard.IsNotNull(setUnitValue, nameof(setUnitValue));

            // The lambdas ignore the instance, so these conversions never depend on the owning
            // object and can be called with a null instance.
            Func<IExcelModuleObject, TValue, object> getValue = (instance, value) => getUnitValue(value);
            Func<IExcelModuleObject, object, TValue> setValue = (instance, value) => setUnitValue(value);
            this.HasMetricUnit(getValue, setValue, headerUnit);

            return this;
        }

        /// <summary>
        /// Defines the imperial unit from function in order to properly extract data.
        /// </summary>
        /// <param name="getUnitValue">The method that extracts data from given unit driven by object.</param>
        /// <param name="setUnitValue">The function that creates unit from value.</param>
        /// <param name="headerUnit">The unit header.</param>
        public ExcelObjectUnitPropertyConfiguration<TValue> HasImperialUnit(Func<TValue, object> getUnitValue, Func<object, TValue> setUnitValue, string headerUnit)
        {
            // The wrapped delegates are checked here because the lambdas built below are never
            // null, so the base checks could no longer catch a null.
            Guard.IsNotNull(getUnitValue, nameof(getUnitValue));
            Guard.IsNotNull(setUnitValue, nameof(setUnitValue));

            Func<IExcelModuleObject, TValue, object> getValue = (instance, value) => getUnitValue(value);
            Func<IExcelModuleObject, object, TValue> setValue = (instance, value) => setUnitValue(value);
            this.HasImperialUnit(getValue, setValue, headerUnit);

            return this;
        }

        /// <summary>
        /// Gets the value from unit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public object GetValueFromUnit(TValue value, SystemOfUnits unit)
        {
            // A null instance is allowed because the delegates set through this class ignore it;
            // delegates set through the base overloads still receive null.
            return this.GetValueFromUnit(null, value, unit);
        }

        /// <summary>
        /// Creates the unit from value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        /// <returns></returns>
        public TValue CreateUnitFromValue(object value, SystemOfUnits unit)
        {
            // A null instance is allowed because the delegates set through this class ignore it;
            // delegates set through the base overloads still receive null.
            return this.CreateUnitFromValue(null, value, unit);
        }
    }
}
