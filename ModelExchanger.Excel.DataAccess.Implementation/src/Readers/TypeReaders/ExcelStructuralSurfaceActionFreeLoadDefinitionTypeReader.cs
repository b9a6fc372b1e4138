/*
 * Reads a free surface load's pressure cell into up to three index and value pairs. A single
 * number becomes the only pressure with no index. Otherwise ';'-separated "C<n>:value" entries
 * fill the first, second and third slots in turn. Values are written into the load's existing Q
 * definition when one exists.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders
{
    using System;
    using System.Linq;
    using global::ModelExchanger.AnalysisDataModel.Enums;
    using global::ModelExchanger.Excel.DataAccess.Models.Loads;
    using global::ModelExchanger.Excel.DataAccess.Models.Subtypes;
    using GarveNor.CodeContracts;
    using GarveNor.Extensions;
    using UnitsNet;

    public sealed class ExcelStructuralSurfaceActionFreeLoadDefinitionTypeReader : IExcelTypeReader
    {
        public Type ExcelType => typeof(ExcelStructuralSurfaceActionFreeLoadDefinition);

        public object SetValueToRead(object instance, object newValue, SystemOfUnits unitSystem)
        {
            instance.IsNotNull(nameof(instance));
            unitSystem.IsDefined(nameof(unitSystem));

            var surfaceLoad = instance.IsOfType<ExcelStructuralSurfaceActionFree>(nameof(instance));

            // Starting from the existing Q keeps its current values when the cell is null or not a
            // string.
            var result = surfaceLoad.Q ?? new ExcelStructuralSurfaceActionFreeLoadDefinition();

            if (newValue is null)
            {
                return result;
            }

            if (!(newValue is string text))
            {
                return result;
            }

            // Each ';' entry is trimmed and split on ':', and every piece is trimmed again. For
            // example, " C1 : 5 ; C2 : 10 " becomes [C1, 5, C2, 10].
            var parts = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(part => part.Trim().Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries))
                            .SelectMany(x => x)
                            .Select(x => x.Trim())
                            .ToArray();

            switch (parts.Length)
            {
                // An unparsable single value sets ValueFirst to null rather than keeping the old
                // value.
                case 1:
                    result.ValueFirst = this.GetUnit(parts[0], unitSystem);
                    result.IndexFirst = null;
                    result.ValueSecond = null;
                    result.IndexSecond = null;
                    result.ValueThird = null;
                    result.IndexThird = null;

                    break;
                // Unlike the thickness reader, the third pair here needs only six pieces and not
                // three ';' entries. With three or five pieces, the last unpaired piece is
                // ignored. With zero pieces, nothing is changed.
                default:
                    if (parts.Length >= 2)
                    {
                        result.IndexFirst = this.GetIndex(parts[0]);
                        result.ValueFirst = this.GetUnit(parts[1], unitSystem);
                        result.ValueSecond = null;
                        result.IndexSecond = null;
                        result.ValueThird = null;
                        result.IndexThird = null;
                    }

                    if (parts.Length >= 4)
                    {
                        result.IndexSecond = this.GetIndex(parts[2]);
                        result.ValueSecond = this.GetUnit(parts[3], unitSystem);
                        result.ValueThird = null;
                        result.IndexThird = null;
                    }

                    if (parts.Length >= 6)
                    {
                        result.IndexThird = this.GetIndex(parts[4]);
                        result.ValueThird = this.GetUnit(parts[5], unitSystem);
                    }

                    break;
            }

            return result;
        }

        /// <summary>
        /// Needs a leading 'C' in either case followed by an integer. "c3" gives 3, while "X3", "C"
        /// or "Cx" give null.
        /// </summary>
        private int? GetIndex(string value)
        {
            if (!value.StartsWith("C", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            return int.TryParse(value.Substring(1), out int index) ? index : (int?)null;
        }

        /// <summary>
        /// Invariant-culture numbers become kN/m² in metric and kip/ft² otherwise. A non-numeric
        /// value gives null, which clears that slot.
        /// </summary>
        private Pressure? GetUnit(string value, SystemOfUnits units)
        {
            var doubleValue = value.ParseDoubleAsInvariant();
            if (doubleValue != null)
            {
                return units == SystemOfUnits.Metric
                           ? Pressure.FromKilonewtonsPerSquareMeter(doubleValue.Value)
                           : Pressure.FromKilopoundsForcePerSquareFoot(doubleValue.Value);
            }

            return null;
        }
    }
}
