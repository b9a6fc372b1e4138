using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using GarveNor.Mappers;
using System;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders
{
    /// <summary>
    /// Reader for load direction vector in force per length type.
    /// </summary>
    public sealed class ExcelLoadDirectionVectorForcePerLengthTypeReader : IExcelTypeReader
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="enumMapper">The enum mapper.</param>
        /// <exception cref="ArgumentNullException">Thrown when
        /// <paramref name="enumMapper"/> is null.</exception>
        public ExcelLoadDirectionVectorForcePerLengthTypeReader(IEnumMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        #region Implementation of IExcelTypeReader

        /// <summary>
        /// Gets the excel type this reader can process.
        /// </summary>
        public Type ExcelType => typeof(ExcelLoadDirectionVector<ForcePerLength>);

        /// <summary>
        /// Sets the value to read to the instance.
        /// </summary>
        /// <param name="instance">The instance to set the value to.</param>
        /// <param name="rawValue">The raw value to read from.</param>
        /// <param name="unitSystem">The current unit system.</param>
        /// <returns>
        /// The converted value to set to instance.
        /// </returns>
        public object SetValueToRead(object instance, object rawValue, SystemOfUnits unitSystem)
        {
            //Reset
            var converted = new ExcelLoadDirectionVector<ForcePerLength>();

            // When a value is missing or cannot be parsed, an empty vector is returned instead of
            // null, so any earlier value on the instance is reset.
            if (rawValue == null)
            {
                return converted;
            }

            // The vector is only read from text. A non-string cell value gives null here and is
            // treated as empty.
            var rawString = rawValue as string;

            if (string.IsNullOrWhiteSpace(rawString))
            {
                return converted;
            }

            // The vector is only meaningful for the Vector direction. For any other direction it is
            // ignored, and the instance's Direction must already be set before this runs.
            if (enumMapper.StringToEnum<ActionDirection>(((IExcelHasLoadDirectionVector<ForcePerLength>)instance).Direction) != ActionDirection.Vector)
            {
                return converted;
            }

            // The expected form is "(x;y;z)". Parts that fail to parse become 0, and fewer than
            // three parts give an empty vector, which the row validator reports.
            var vals = rawString.Trim(new[] { '(', ')' })
                .Split(';')
                .Select(x => x.ParseDoubleAsInvariant() ?? default(double)).ToArray();
            if (vals.Length < 3)
            {
                return converted;
            }

            // SI input is read in kN/m and any other unit system in kip/ft. For example,
            // "(1;0;-2.5)" in SI gives 1, 0 and -2.5 kN/m.
            converted.X = unitSystem == SystemOfUnits.Metric ? ForcePerLength.FromKilonewtonsPerMeter(vals[0]) : ForcePerLength.FromKilopoundsForcePerFoot(vals[0]);
            converted.Y = unitSystem == SystemOfUnits.Metric ? ForcePerLength.FromKilonewtonsPerMeter(vals[1]) : ForcePerLength.FromKilopoundsForcePerFoot(vals[1]);
            converted.Z = unitSystem == SystemOfUnits.Metric ? ForcePerLength.FromKilonewtonsPerMeter(vals[2]) : ForcePerLength.FromKilopoundsForcePerFoot(vals[2]);
            return converted;
        }

        #endregion
    }
}
