/*
 * Rebuilds a free surface load from a workbook row. The distribution text is turned into a
 * SurfaceDistribution through the enum mapper, and that value picks the load type to create. Point
 * loads are built by looking up the 1-based indexes stored in the row's Q entry in the caller's
 * coordinate array. That array must be ordered the way the workbook numbers its coordinates. This
 * reverses ExcelStructuralSurfaceActionFreeLoadDefinitionConverter, which writes those indexes.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;
    using System.Linq;

    using AnalysisDataModel.Subtypes;
    using AnalysisDataModel.Subtypes.Load;

    using GarveNor.CodeContracts;
    using GarveNor.Mappers;

    using ModelExchanger.Excel.DataAccess.Models.Loads;

    using ModelExchanger.Shared.Models.Enums;

    /// <summary>
    /// Class for resolving StructuralSurfaceActionFreeLoadDefinition from excel file loaded model.
    /// </summary>
    public sealed class StructuralSurfaceActionFreeLoadDefinitionConverter : IStructuralSurfaceActionFreeLoadDefinitionConverter
    {
        private readonly IEnumMapper enumMapper;

        public StructuralSurfaceActionFreeLoadDefinitionConverter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Resolves StructuralSurfaceActionFreeLoadDefinition.
        /// </summary>
        /// <param name="source">excel model.</param>
        /// <param name="coordinates">List of coordinates with index according to excel sheet.</param>
        /// <returns>StructuralSurfaceActionFreeLoadDefinition.</returns>
        public IStructuralSurfaceActionFreeLoad Resolve(ExcelStructuralSurfaceActionFree source, Coordinate[] coordinates)
        {
            Guard.IsNotNull(source, nameof(source));
            Guard.IsNotNull(coordinates, nameof(coordinates));

            // The cast on the next line throws InvalidOperationException when the mapped value is
            // null, so a null distribution never reaches Process.
            SurfaceDistribution? distribution = this.enumMapper.StringToEnum<SurfaceDistribution?>(source.Distribution).Value;

            return this.Process(source, (SurfaceDistribution)distribution, coordinates);
        }

        private IStructuralSurfaceActionFreeLoad Process(ExcelStructuralSurfaceActionFree source, SurfaceDistribution distribution, Coordinate[] coordinates)
        {
            switch (distribution)
            {
                case SurfaceDistribution.Uniform:
                    // A uniform load needs only the first value. Any indexes and further values in
                    // the row are ignored, and a missing first value throws from Value.
                    return new StructuralSurfaceActionFreeLoadUniform(source.Q.ValueFirst.Value);
                case SurfaceDistribution.DirectionX:
                // DirectionX and DirectionY both use two points, and the distribution is passed on to tell
                // them apart.
                case SurfaceDistribution.DirectionY:
                    return this.ProcessOneDirection(source, distribution, coordinates);
                // Only DirectionXY needs three points.
                case SurfaceDistribution.DirectionXY:
                    return this.ProcessTwoDirections(source, coordinates);
                default:
                    // Reached by any distribution value outside the four handled members.
                    throw new ArgumentOutOfRangeException(nameof(distribution), distribution, null);
            }
        }

        private StructuralSurfaceActionFreeLoadTwoDirections ProcessTwoDirections(ExcelStructuralSurfaceActionFree source, Coordinate[] coordinates)
        {
            LoadInPoint loadInPointFirst = this.CreateLoadInPoint(source.Q.IndexFirst, source.Q.ValueFirst, coordinates);
            LoadInPoint loadInPointSecond = this.CreateLoadInPoint(source.Q.IndexSecond, source.Q.ValueSecond, coordinates);
            LoadInPoint loadInPointThird = this.CreateLoadInPoint(source.Q.IndexThird, source.Q.ValueThird, coordinates);

            return new StructuralSurfaceActionFreeLoadTwoDirections(loadInPointFirst, loadInPointSecond, loadInPointThird);
        }

        private StructuralSurfaceActionFreeLoadOneDirection ProcessOneDirection(ExcelStructuralSurfaceActionFree source, SurfaceDistribution distribution,
            Coordinate[] coordinates)
        {
            LoadInPoint loadInPointFirst = this.CreateLoadInPoint(source.Q.IndexFirst, source.Q.ValueFirst, coordinates);
            LoadInPoint loadInPointSecond = this.CreateLoadInPoint(source.Q.IndexSecond, source.Q.ValueSecond, coordinates);

            return new StructuralSurfaceActionFreeLoadOneDirection(distribution, loadInPointFirst, loadInPointSecond);
        }

        private LoadInPoint CreateLoadInPoint(int? index, UnitsNet.Pressure? value, Coordinate[] coordinates)
        {
            // Workbook indexes are 1-based, so index 2 reads coordinates[1]. A null index or value
            // throws InvalidOperationException, and an index of 0 or above the array length throws
            // IndexOutOfRangeException. An index of 0, which the writer produces for a location it
            // did not find, therefore cannot be read back.
            return new LoadInPoint(coordinates[index.Value - 1], value.Value);
        }
    }
}
