/*
 * Writes a point-load direction vector of force as "(x;y;z)" text in kilonewtons for Metric and in
 * kips for any other unit system. An empty string stands for a null value, and also for a row
 * whose Direction string does not map to Vector. Each component is formatted with the invariant
 * culture and up to six decimals.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters
{
    using System;

    using GarveNor.CodeContracts;
    using GarveNor.Extensions;
    using GarveNor.Mappers;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.Interfaces;
    using ModelExchanger.Excel.DataAccess.Models.Subtypes;

    using UnitsNet;

    public sealed class ExcelLoadDirectionVectorForceTypeWriter : IExcelTypeWriter
    {
        private readonly IEnumMapper enumMapper;
        /// <summary>
        /// A format such as 10.0 is written as "10", and 0.1234567 is rounded to "0.123457".
        /// </summary>
        private readonly string format = "0.######";

        public ExcelLoadDirectionVectorForceTypeWriter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelLoadDirectionVector<Force>);

        public object GetValueToWrite(object instance, object value, SystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // The row itself supplies Direction, so the value cannot be formatted without its
            // owning instance. A non-vector direction hides components even when they are set.
            if (this.enumMapper.StringToEnum<ActionDirection>(((IExcelHasLoadDirectionVector<Force>)instance).Direction) != ActionDirection.Vector)
            {
                return string.Empty;
            }

            var excelObject = (ExcelLoadDirectionVector<Force>)value;
            if (unitSystem != SystemOfUnits.Metric)
            {
                // Every non-Metric system falls here. A missing axis leaves an empty slot between
                // the semicolons.
                return "(" + excelObject.X?.KilopoundsForce.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Y?.KilopoundsForce.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Z?.KilopoundsForce.ToFormattedInvariantCultureString(this.format) + ")";
            }

            return "(" + excelObject.X?.Kilonewtons.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Y?.Kilonewtons.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Z?.Kilonewtons.ToFormattedInvariantCultureString(this.format) + ")";
        }
    }
}
