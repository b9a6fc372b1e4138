/*
 * Holds the data shared by curve loads and is generic over the direction enum, so different
 * direction types reuse the same fields. It carries the load values, load case, placement along
 * the member, and references to the member, 2D member, edge, rib, opening or region that carries
 * the load. ScaleValue is its only computed member; the rest are plain settable properties.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads.Base
{
    using System;

    using AnalysisDataModel.Enums;

    using Enums;

    using Interfaces;

    using StructuralElements;

    /// <summary>
    /// Base class for structural curve forces.
    /// </summary>
    /// <typeparam name="TDirection">Type of the direction enumeration.</typeparam>
    public abstract class BimPlusStructuralCurveLoadBase<TDirection> : BimPlusObjectAbstract, IBimPlusScalableLoad, IBimPlusHasMember2DReference
        where TDirection : Enum
    {
        public ActionLoadType Type { get; set; }
        public string TypeOther { get; set; }
        public TDirection Direction { get; set; }
        public BimPlusCurveForceAction ForceAction { get; set; }
        public CurveDistribution Distribution { get; set; }
        public double Value1 { get; set; }
        public double? Value2 { get; set; }
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }
        public Location Location { get; set; }
        public CoordinateDefinition CoordinateDefinition { get; set; }
        /// <summary>
        /// Extent and the relative and absolute start and end points describe which part of the
        /// member is loaded; the four positions are nullable, so unused ones can stay null.
        /// </summary>
        public ExtentOfForceOnBeam Extent { get; set; }        
        public double? StartPointRelative { get; set; }
        public double? EndPointRelative { get; set; }
        public double? StartPointAbsolute { get; set; }
        public double? EndPointAbsolute { get; set; }
        public Origin Origin { get; set; }

        /// <summary>
        /// Non-uniform distributions take the larger magnitude of the two values, with a missing
        /// Value2 counted as 0, so Value1 = -3 and Value2 = 5 give 5. Uniform loads read only
        /// Value1, so Value1 = -3 gives 3 even when Value2 is set.
        /// </summary>
        public double ScaleValue => Distribution != CurveDistribution.Uniform
            ? Math.Max(Math.Abs(Value1), Math.Abs(Value2 ?? 0))
            : Math.Abs(Value1);

        /// <inheritdoc/>
        public BimPlusStructuralCurveMember ReferenceMember { get; set; }

        /// <inheritdoc/>
        public string ReferenceMemberName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMember Member2D { get; set; }

        /// <inheritdoc/>
        public string Member2DName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }

        /// <inheritdoc/>
        public string Member2DVaryingName { get; set; }
        public int? Edge { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralCurveEdge InternalEdge { get; set; }

        /// <inheritdoc/>
        public string InternalEdgeName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralCurveMemberRib ReferenceMemberRib { get; set; }

        /// <inheritdoc/>
        public string ReferenceMemberRibName { get; set; }
        public Guid? ParentId { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMemberOpening Member2DOpening { get; set; }

        /// <inheritdoc/>
        public string Member2DOpeningName { get; set; }
        
        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMemberRegion Member2DRegion { get; set; }

        /// <inheritdoc/>
        public string Member2DRegionName { get; set; }
    }
}
