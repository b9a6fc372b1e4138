/*
 * Turns a free surface load definition into cell text. Unlike the thickness writer, it takes the
 * distribution from the owning ExcelStructuralSurfaceActionFree row. Uniform writes only the first
 * value. Every other distribution writes "C{index}:{value}" pairs. Pressures are converted to
 * kN/m² for Metric and to kip/ft² otherwise. A null value returns null.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters
{
    using System;

    using GarveNor.CodeContracts;
    using GarveNor.Extensions;
    using GarveNor.Mappers;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.Loads;
    using ModelExchanger.Excel.DataAccess.Models.Subtypes;
    using ModelExchanger.Shared.Models.Enums;

    using UnitsNet;

    public sealed class ExcelStructuralSurfaceActionFreeLoadDefinitionTypeWriter : IExcelTypeWriter
    {
        private readonly IEnumMapper enumMapper;

        public ExcelStructuralSurfaceActionFreeLoadDefinitionTypeWriter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelStructuralSurfaceActionFreeLoadDefinition);

        public object GetValueToWrite(object instance, object value, SystemOfUnits unitSystem)
        {
            instance.IsNotNull(nameof(instance));
            unitSystem.IsDefined(nameof(unitSystem));

            if (value == null)
            {
                return null;
            }

            // The row must be an ExcelStructuralSurfaceActionFree, because its Distribution string
            // chooses the layout below.
            ExcelStructuralSurfaceActionFree load = instance.IsOfType<ExcelStructuralSurfaceActionFree>(nameof(instance));
            ExcelStructuralSurfaceActionFreeLoadDefinition freeLoad = value.IsOfType<ExcelStructuralSurfaceActionFreeLoadDefinition>(nameof(value));
            SurfaceDistribution distribution = this.enumMapper.StringToEnum<SurfaceDistribution>(load.Distribution);

            if (distribution == SurfaceDistribution.Uniform)
            {
                // The uniform case ignores the indexes. The ?? turns a null text from the
                // formatting into an empty cell.
                return this.GetValue(freeLoad.ValueFirst, unitSystem).ToInvariantCultureString() ?? string.Empty;
            }

            // The indexes are written as they are after the letter "C". Each value goes through
            // the same unit conversion as in the uniform case.
            string value1 = $"C{freeLoad.IndexFirst}:{this.GetValue(freeLoad.ValueFirst, unitSystem).ToInvariantCultureString()};C{freeLoad.IndexSecond}:{this.GetValue(freeLoad.ValueSecond, unitSystem).ToInvariantCultureString()}";
            // DirectionXY adds a third pair, e.g. "C1:5;C2:7;C3:6"; every other non-uniform
            // distribution writes two pairs.
            return distribution == SurfaceDistribution.DirectionXY ? $"{value1};C{freeLoad.IndexThird}:{this.GetValue(freeLoad.ValueThird, unitSystem).ToInvariantCultureString()}" : value1;
        }

        /// <summary>
        /// A null pressure stays null instead of becoming zero, so the formatting step decides what
        /// an absent value looks like.
        /// </summary>
        private double? GetValue(Pressure? value, SystemOfUnits units)
        {
            return units != SystemOfUnits.Metric ? value?.KilopoundsForcePerSquareFoot : value?.KilonewtonsPerSquareMeter;
        }
    }
}
