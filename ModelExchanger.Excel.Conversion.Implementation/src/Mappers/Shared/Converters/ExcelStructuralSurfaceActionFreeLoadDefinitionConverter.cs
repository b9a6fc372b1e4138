/*
 * Turns a free surface load into its workbook form. The load's boundary curves are flattened into
 * one coordinate list, and each point load is written as a value plus the 1-based position of its
 * location in that list. The concrete load type decides how much is filled: one value for a
 * uniform load, two indexed pairs for one direction, and three for two directions.
 * StructuralSurfaceActionFreeLoadDefinitionConverter reads these indexes back with the same
 * 1-based rule.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;
    using System.Linq;

    using AnalysisDataModel.Extensions;
    using AnalysisDataModel.Loads;
    using AnalysisDataModel.Subtypes;
    using AnalysisDataModel.Subtypes.Load;

    using GarveNor.CodeContracts;

    using ModelExchanger.Excel.DataAccess.Models.Subtypes;

    public class ExcelStructuralSurfaceActionFreeLoadDefinitionConverter : IExcelStructuralSurfaceActionFreeLoadDefinitionConverter
    {
        /// <inheritdoc/>
        public ExcelStructuralSurfaceActionFreeLoadDefinition Resolve(StructuralSurfaceActionFree source)
        {
            this.GuardInput(source);

            // The index numbers written below are positions in this flattened array, so the order
            // produced by the flattening defines them.
            Coordinate[] coordinates = source.Curves.GetFlattenListCoordinatesFromCurve().ToArray();

            ExcelStructuralSurfaceActionFreeLoadDefinition result = new ExcelStructuralSurfaceActionFreeLoadDefinition();

            // A load definition of any other type matches no case and leaves the result with no
            // values set.
            switch (source.LoadDefinition)
            {
                // A uniform load has no location, so only ValueFirst is written and no index is
                // set.
                case StructuralSurfaceActionFreeLoadUniform uniform:
                    result.ValueFirst = uniform.Value;
                    break;
                case StructuralSurfaceActionFreeLoadOneDirection oneDirection:
                    this.FillOneDirection(result, oneDirection, coordinates);
                    break;
                case StructuralSurfaceActionFreeLoadTwoDirections twoDirections:
                    this.FillTwoDirections(result, twoDirections, coordinates);
                    break;
            }

            return result;
        }

        private void GuardInput(StructuralSurfaceActionFree source)
        {
            Guard.IsNotNull(source, nameof(source));

            Guard.IsNotNull(source.LoadDefinition, nameof(source.LoadDefinition));

            Guard.IsNotNull(source.Curves, nameof(source.Curves));
        }

        private void FillOneDirection(ExcelStructuralSurfaceActionFreeLoadDefinition result, StructuralSurfaceActionFreeLoadOneDirection oneDirection,
            Coordinate[] coordinates)
        {
            result.IndexFirst = this.GetCoordinateIndex(oneDirection.ValueFirst.Location, coordinates);
            result.ValueFirst = oneDirection.ValueFirst.Value;
            result.IndexSecond = this.GetCoordinateIndex(oneDirection.ValueSecond.Location, coordinates);
            result.ValueSecond = oneDirection.ValueSecond.Value;
        }

        private void FillTwoDirections(ExcelStructuralSurfaceActionFreeLoadDefinition result, StructuralSurfaceActionFreeLoadTwoDirections twoDirections,
            Coordinate[] coordinates)
        {
            result.IndexFirst = this.GetCoordinateIndex(twoDirections.ValueFirst.Location, coordinates);
            result.ValueFirst = twoDirections.ValueFirst.Value;
            result.IndexSecond = this.GetCoordinateIndex(twoDirections.ValueSecond.Location, coordinates);
            result.ValueSecond = twoDirections.ValueSecond.Value;
            result.IndexThird = this.GetCoordinateIndex(twoDirections.ValueThird.Location, coordinates);
            result.ValueThird = twoDirections.ValueThird.Value;
        }

        private int GetCoordinateIndex(Coordinate coordinate, Coordinate[] coordinates)
        {
            // Array.IndexOf compares by Equals and returns -1 when the location is absent, so a
            // location that is not found gives 0. Otherwise the position is 1-based: the third
            // coordinate, at array index 2, gives 3.
            return Array.IndexOf(coordinates, coordinate) + 1;
        }
    }
}
