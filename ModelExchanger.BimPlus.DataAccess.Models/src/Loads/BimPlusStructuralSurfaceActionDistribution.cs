/*
 * Describes how a surface action is distributed: its type, edge curves with string forms of the
 * nodes and edges, a layer, a target and local axis settings, all as plain settable properties.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using System.Collections.Generic;

    using Subtypes;

    using StructuralElements;

    using AnalysisDataModel.Enums;
    using Subtypes.CrossSectionShape;


    public sealed class BimPlusStructuralSurfaceActionDistribution : BimPlusObjectAbstract
    {
        public SurfaceActionDistributionType Type { get; set; }
        public string Nodes { get; set; }
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Edges { get; set; }
        public string EdgesString { get; set; }
        public string Layer { get; set; }
        /// <summary>
        /// None of the ToCoordinateSystemAdjustment overloads accept this type, and these LCS
        /// values are non-nullable, so unset ones read as 0.
        /// </summary>
        public Member2DLCSType LCSAdjustmentLCS { get; set; }
        public double LCSAdjustmentX { get; set; }
        public double LCSAdjustmentY { get; set; }
        public double LCSAdjustmentZ { get; set; }
        public double LCSAdjustmentRotation { get; set; }
        public SurfaceActionDistributionTo DistributionTo { get; set; }
        public string LoadAppliedTo { get; set; }
    }
}
