using System;
using System.Collections.Generic;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base
{
    /// <summary>
    /// Base for the exchanged surface members. Most geometry and id lists travel as strings, while
    /// Edges holds the typed curves between point connections.
    /// </summary>
    public abstract class BimPlusStructuralSurfaceMemberAbstract : BimPlusObjectAbstract
    {
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Edges { get; set; }

        /// <summary>
        /// Gets or sets collection of node ids. Ids are filled based on the <see cref="Member2D.Nodes"/> collection.
        /// </summary>
        // For schema only, should not be serialized into JSON. In normal use it is replaced by collection of connections
        public string Nodes { get; set; }

        // Geometry - shapes of curves
        public string Shapes { get; set; }

        /// <summary>Gets or sets the type of the <see cref="BimPlusStructuralSurfaceMemberAbstract"/>.</summary>
        public string Type { get; set; }

        /// <summary>
        /// Kept only so older data can still be read. New code should write Type, which replaces
        /// both this and TypeOtherOld.
        /// </summary>
        [Obsolete("Replaced by Type since 1.3.0")]
        public Member2DType? TypeOld { get; set; }

        [Obsolete("Replaced by Type since 1.3.0")]
        public string TypeOtherOld { get; set; }

        /// <summary>Gets or sets the shape of the <see cref="BimPlusStructuralSurfaceMemberAbstract"/>.</summary>
        public Member2DShape Shape { get; set; }

        /// <summary>
        /// Gets or sets the structural material of this member.
        /// </summary>
        public BimPlusStructuralMaterial Material { get; set; }

        /// <summary>
        /// Plain-text material name carried next to the Material object.
        /// </summary>
        public string MaterialName { get; set; }

        /// <summary>
        /// Gets or sets the behavior of this member.
        /// </summary>
        public Member2DBehaviour Behaviour { get; set; }

        /// <summary>Gets or sets the alignment of the <see cref="BimPlusStructuralSurfaceMemberAbstract"/>.</summary>
        public Member2DAlignment Alignment { get; set; }

        /// <summary>
        /// Kept only to read older data. New data carries the value in AnalysisEccentricityZ.
        /// </summary>
        [Obsolete("Replaced by AnalysisEccentricityZ since 1.0.6")]
        public double EccentricityEz { get; set; }

        /// <summary>
        /// The analysis and structural eccentricities are stored separately, so a member can have a
        /// different offset in the analysis model than in the structural model.
        /// </summary>
        public double AnalysisEccentricityZ { get; set; }

        public double StructuralEccentricityZ { get; set; }

        /// <summary>
        /// Gets or sets the kind of LCS type. This should be combined with the Rotation, X, Y, Z properties together.
        /// </summary>
        public Member2DLCSType LCSAdjustmentLCS { get; set; }

        /// <summary>
        /// Gets or sets the angle of rotation. There should be combined with LCSType to set the rotation axis.
        /// </summary>
        public double LCSAdjustmentRotation { get; set; }

        /// <summary>
        /// Gets or sets the X value of the rotation axis or reference point. It depends on the LCSType.
        /// </summary>
        public double? LCSAdjustmentX { get; set; }

        /// <summary>
        /// Gets or sets the Y value of the rotation axis or reference point.
        /// </summary>
        public double? LCSAdjustmentY { get; set; }

        /// <summary>
        /// Gets or sets the Z value of the rotation axis or reference point.
        /// </summary>
        public double? LCSAdjustmentZ { get; set; }

        // Colors
        public string Layer { get; set; }

        /// <summary>
        /// Null means no color is set. ColorString carries the same information as text so the
        /// platform can filter on it.
        /// </summary>
        public uint? Color { get; set; }

        /// <summary>
        /// For exchange only to be able to filter
        /// </summary>
        public string ColorString { get; set; }

        /// <summary>
        /// How thickness varies over the surface. Thickness1 holds the first thickness value.
        /// </summary>
        public SurfaceDistributionVarying Distribution { get; set; }

        public double Thickness1 { get; set; }

        /// <summary>
        /// Gets or sets collection of internal nodes ids. Ids are filled based on the <see cref="Member2D.NodesInternal"/> collection.
        /// </summary>
        // For schema only, should not be serialized into JSON. In normal use it is replaced by collection of connections
        public string InternalNodes { get; set; }

        /// <summary>
        /// This is stored as given and is not computed from Edges here.
        /// </summary>
        public double Area { get; set; }

        // For design of timber sections only (CLT)
        public Guid? ParentId { get; set; }
    }
}
