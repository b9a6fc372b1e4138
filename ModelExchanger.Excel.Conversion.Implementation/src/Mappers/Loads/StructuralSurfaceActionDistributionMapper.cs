/*
 * Converts a surface action distribution from the analysis model into its spreadsheet row. The
 * edge curves yield two columns, node names and segment data. The local coordinate system
 * adjustment is flattened into five columns, and one-dimensional members are written by name. Both
 * dependencies are set once in the constructor.
 */
using System;
using System.Linq;
using GarveNor.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Maps a surface action distribution; only the export direction is implemented in this class,
    /// so import goes through the base class.
    /// </summary>
    public sealed class StructuralSurfaceActionDistributionMapper : ObjectMapperForTypeBase<StructuralSurfaceActionDistribution, ExcelStructuralSurfaceActionDistribution>
    {
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Kept for rebuilding edge curves from node names on import; this class does not use it
        /// for export.
        /// </summary>
        private readonly ICurveExtractor<StructuralPointConnection> curveExtractor;

        public StructuralSurfaceActionDistributionMapper(
            IReferenceDictionary referenceDictionary,
            ICurveExtractor<StructuralPointConnection> curveExtractor)
        {
            this.referenceDictionary = referenceDictionary;
            this.curveExtractor = curveExtractor;
        }

        /// <summary>
        /// Nodes and Edges both come from analysisObject.Edges, one as the node names along the
        /// curves and one as the extracted segments, so the two columns describe the same outline.
        /// Members1D holds names rather than object references, and an empty member list gives an
        /// empty array.
        /// </summary>
        public override ExcelStructuralSurfaceActionDistribution MapToExcel(StructuralSurfaceActionDistribution analysisObject)
        {
            // LCSAdjustment and Edges are dereferenced without a check, so both must be non-null
            // on the analysis object or this mapping throws.
            return new ExcelStructuralSurfaceActionDistribution
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = analysisObject.Type,
                Nodes = analysisObject.Edges.GetNodesNamesListFromCurves(),
                Edges = analysisObject.Edges.ExtractSegments().ToArray(),
                Layer = analysisObject.Layer,
                LCSAdjustmentLCS = analysisObject.LCSAdjustment.LCS,
                LCSAdjustmentRotation = analysisObject.LCSAdjustment.Rotation,
                LCSAdjustmentX = analysisObject.LCSAdjustment.X,
                LCSAdjustmentY = analysisObject.LCSAdjustment.Y,
                LCSAdjustmentZ = analysisObject.LCSAdjustment.Z,
                DistributionTo = analysisObject.DistributionTo,
                Members1D = analysisObject.Members1D.Select(member => member.Name).ToArray()
            };
        }
    }
}
