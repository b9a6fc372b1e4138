/*
 * Reads a force direction vector from a cell. The text is parsed only when the owning row's
 * direction column maps to ActionDirection.Vector. The first three numbers become X, Y and Z
 * forces in the given unit system. In every other case an empty vector is returned.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders
{
    using System;
    using System.Linq;
    using global::ModelExchanger.AnalysisDataModel.Enums;
    using global::ModelExchanger.Excel.DataAccess.Models.Interfaces;
    using global::ModelExchanger.Excel.DataAccess.Models.Subtypes;
    using GarveNor.CodeContracts;
    using GarveNor.Extensions;
    using GarveNor.Mappers;
    using UnitsNet;
    using ExcelLoadDirectionVectorForce = global::ModelExchanger.Excel.DataAccess.Models.Subtypes.ExcelLoadDirectionVector<global::UnitsNet.Force>;

    public sealed class ExcelLoadDirectionVectorForceTypeReader : IExcelTypeReader
    {
        private readonly IEnumMapper enumMapper;

        public ExcelLoadDirectionVectorForceTypeReader(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelLoadDirectionVectorForce);

        public object SetValueToRead(object instance, object rawValue, SystemOfUnits unitSystem)
        {
            var result = new ExcelLoadDirectionVectorForce();
            // Both a null cell and a non-string or blank cell give an unset vector rather than an
            // error.
            if (rawValue is null)
            {
                return result;
            }

            if (!(rawValue is string direction) || string.IsNullOrWhiteSpace(direction))
            {
                return result;
            }

            // This cast throws if the instance does not implement
            // IExcelHasLoadDirectionVector<Force>. The cell text is therefore only parsed for rows
            // that carry a Direction value.
            var loadDirectionVectorHelper = (IExcelHasLoadDirectionVector<Force>)instance;

            // The decision uses the row's separate Direction property, not this cell. Any
            // direction other than Vector leaves the vector empty.
            var loadDirection = this.enumMapper.StringToEnum<ActionDirection>(loadDirectionVectorHelper.Direction);
            if (loadDirection != ActionDirection.Vector)
            {
                return result;
            }

            // Parentheses are trimmed and parts split on ';'; an unparsable part becomes zero.
            // Fewer than three parts give an empty vector, which the row validator reports.
            var values = direction.Trim('(', ')').Split(';').Select(x => x.ParseDoubleAsInvariant() ?? default).ToArray();
            // Parts after the third are ignored.
            if (values.Length < 3)
            {
                return result;
            }
           
            // Metric reads kilonewtons and any other system reads kilopounds-force. For example,
            // "(1;2;3)" in metric gives X = 1 kN, Y = 2 kN and Z = 3 kN.
            result.X = unitSystem == SystemOfUnits.Metric
                           ? Force.FromKilonewtons(values[0])
                           : Force.FromKilopoundsForce(values[0]);

            result.Y = unitSystem == SystemOfUnits.Metric
                           ? Force.FromKilonewtons(values[1])
                           : Force.FromKilopoundsForce(values[1]);

            result.Z = unitSystem == SystemOfUnits.Metric
                           ? Force.FromKilonewtons(values[2])
                           : Force.FromKilopoundsForce(values[2]);

            return result;
        }
    }
}
