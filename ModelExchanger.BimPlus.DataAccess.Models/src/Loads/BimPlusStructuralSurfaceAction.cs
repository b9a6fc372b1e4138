/*
 * Holds a load spread over a 2D member, its varying form or a region, together with its direction,
 * value, load case and an optional distribution object. Because it implements
 * IBimPlusHasMember2DReference, ToCoordinateSystemAdjustment can derive its adjustment from
 * whichever 2D member is set, with Member2D taking precedence.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using System;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

    /// <summary>
    /// Represents structural surface action.
    /// </summary>
    public class BimPlusStructuralSurfaceAction : BimPlusObjectAbstract, IBimPlusScalableLoad, IBimPlusHasMember2DReference
    {
        /// <inheritdoc/>
        public ActionDirection Direction { get; set; }

        /// <inheritdoc/>
        public ActionLoadType Type { get; set; }

        /// <inheritdoc/>
        public string TypeOther { get; set; }

        /// <inheritdoc/>
        public double Value { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMember Member2D { get; set; }

        /// <inheritdoc/>
        public string Member2DName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }

        /// <inheritdoc/>
        public string Member2DVaryingName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceMemberRegion Member2DRegion { get; set; }

        /// <inheritdoc/>
        public string Member2DRegionName { get; set; }

        /// <summary>
        /// The load case is stored both as an object and by name; these are separate properties and
        /// nothing here keeps them in step.
        /// </summary>
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }
        public Location Location { get; set; }
        /// <summary>
        /// Only the magnitude counts, so -2.5 and 2.5 give the same scale.
        /// </summary>
        public double ScaleValue => Math.Abs(Value);
        public Guid? ParentId { get; set; }
        public BimPlusSurfaceForceAction ForceAction { get; set; }

        /// <inheritdoc/>
        public string Member2DDistributionName { get; set; }

        /// <inheritdoc/>
        public BimPlusStructuralSurfaceActionDistribution Member2DDistribution { get; set; }
    }
}
