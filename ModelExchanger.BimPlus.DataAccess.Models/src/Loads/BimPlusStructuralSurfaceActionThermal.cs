/*
 * Holds a temperature load on a 2D member, its varying form or a region, with its variation type,
 * one or two values and a load case. It references 2D members, so ToCoordinateSystemAdjustment
 * applies to it, but it does not implement IBimPlusScalableLoad and has no ScaleValue.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using System;

    using AnalysisDataModel.Enums;

    using StructuralElements;
    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;


    public sealed class BimPlusStructuralSurfaceActionThermal : BimPlusObjectAbstract,  IBimPlusHasMember2DReference
    {
        public TemperatureVariation Variation { get; set; }
        public double Value1 { get; set; }
        /// <summary>
        /// Value2 is nullable and can stay null, while Value1 always has a value.
        /// </summary>
        public double? Value2 { get; set; }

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

        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public Guid? ParentId { get; set; }
    }
}
