/*
 * Rule for EccentricityEz at version 1.0.6, where the member carries separate begin and end Z
 * eccentricities. Upgrading on import or export turns the incoming value into a Length and writes
 * it to both ends of the member, so one single value becomes equal begin and end values.
 * Downgrading only converts the value and leaves the member untouched. MinimumVersion and
 * MaximumVersion keep the base defaults.
 */
using System;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility.StructuralElements
{
    public sealed class StructuralCurveMember_EccentricityZ_Compatibility_v106 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, UnitsNet.Length>
    {
        public override string PropertyName => "EccentricityEz";

        public override Version CompatibleWith => new Version(1, 0, 6);

        protected override UnitsNet.Length ExportUpgrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            // The converted value is both stored on the member and returned, so the caller and the
            // instance hold the same Length.
            var eccentricityValue = GetUpgradeValue(value, unitSystem);
            SetValues(instance, eccentricityValue);
            return eccentricityValue;
        }

        protected override UnitsNet.Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value, unitSystem);
        }

        protected override UnitsNet.Length ImportUpgrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            var eccentricityValue = GetUpgradeValue(value, unitSystem);
            SetValues(instance, eccentricityValue);
            return eccentricityValue;
        }

        protected override UnitsNet.Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value, unitSystem);
        }

        /// <summary>
        /// value must be a Length quantity or a boxed double. A bare number is read as millimetres
        /// in the metric system and as inches in any other system, e.g. a non-metric 0.5 gives 0.5
        /// in.
        /// </summary>
        private UnitsNet.Length GetDowngradeValue(object value, SystemOfUnits unitSystem)
        {
            if (value is UnitsNet.IQuantity q)
                return (UnitsNet.Length)q;

            return unitSystem != SystemOfUnits.Metric ? UnitsNet.Length.FromInches((double)value) : UnitsNet.Length.FromMillimeters((double)value);
        }

        /// <summary>
        /// Same conversion as GetDowngradeValue with the unit test written the other way round: a
        /// metric 12.0 gives 12 mm.
        /// </summary>
        private UnitsNet.Length GetUpgradeValue(object value, SystemOfUnits unitSystem)
        {
            return value is UnitsNet.IQuantity q
                ? (UnitsNet.Length)q
                : unitSystem == SystemOfUnits.Metric
                    ? UnitsNet.Length.FromMillimeters((double)value)
                    : UnitsNet.Length.FromInches((double)value);
        }

        /// <summary>
        /// Both ends get the same value, so begin and end agree after an upgrade.
        /// </summary>
        private void SetValues(ExcelStructuralCurveMember instance, UnitsNet.Length value)
        {
            instance.AnalysisEccentricityZBegin = value;
            instance.AnalysisEccentricityZEnd = value;
        }
    }
}
