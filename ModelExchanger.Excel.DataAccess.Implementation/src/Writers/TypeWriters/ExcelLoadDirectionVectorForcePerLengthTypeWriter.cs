/*
 * Writes a load direction vector of force per length as a single cell text "(x;y;z)". An empty
 * string is written when the value is null or when the row's Direction text does not map to
 * ActionDirection.Vector. Because of this, components appear only for vector-direction loads.
 * Metric output is in kN/m, and any other unit system gives kip/ft.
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

    public sealed class ExcelLoadDirectionVectorForcePerLengthTypeWriter : IExcelTypeWriter
    {
        private readonly IEnumMapper enumMapper;
        /// <summary>
        /// Keeps up to six decimals and drops trailing zeros. For example, 2.5 gives "2.5" and 1/3
        /// gives "0.333333".
        /// </summary>
        private readonly string format = "0.######";

        public ExcelLoadDirectionVectorForcePerLengthTypeWriter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelLoadDirectionVector<ForcePerLength>);

        public object GetValueToWrite(object instance, object value, SystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // The instance is cast directly, so a row that does not implement
            // IExcelHasLoadDirectionVector<ForcePerLength> throws InvalidCastException.
            if (this.enumMapper.StringToEnum<ActionDirection>(((IExcelHasLoadDirectionVector<ForcePerLength>)instance).Direction) != ActionDirection.Vector)
            {
                return string.Empty;
            }

            var excelObject = (ExcelLoadDirectionVector<ForcePerLength>)value;
            if (unitSystem != SystemOfUnits.Metric)
            {
                // A null component short-circuits its whole chain to null, and the concatenation
                // turns that into nothing. For example, X = 1.5, Y = null and Z = -2 give
                // "(1.5;;-2)".
                return "(" + excelObject.X?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Y?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Z?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(this.format) + ")";
            }

            return "(" + excelObject.X?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Y?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(this.format) + ";" + excelObject.Z?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(this.format) + ")";
        }
    }
}
