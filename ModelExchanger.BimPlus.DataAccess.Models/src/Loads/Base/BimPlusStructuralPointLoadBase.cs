/*
 * Holds the data shared by point loads and is generic over the direction enum, so forces and
 * moments share one shape; BimPlusStructuralPointMoment uses MomentDirection. A load can reference
 * a node or a member, each held both as an object and by name.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads.Base
{
    using System;

    using AnalysisDataModel.Enums;

    using Enums;

    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

    using StructuralElements;

    /// <summary>
    /// Base class for structural point loads.
    /// </summary>
    /// <typeparam name="TDirection">Type of <see cref="Enum"/> depending on type of load, e.g. force or moment.</typeparam>
    public abstract class BimPlusStructuralPointLoadBase<TDirection> : BimPlusObjectAbstract, IBimPlusScalableLoad, IBimPlusPointStructuralReferenceOnBeam
        where TDirection : Enum
    {
        public PointForceAction ForceAction { get; set; }
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public TDirection Direction { get; set; }
        public ActionLoadType Type { get; set; }
        public string TypeOther { get; set; }
        public double Value { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }
        /// <summary>
        /// The scale is the magnitude of Value, so -12.5 gives 12.5 and the sign of the load has no
        /// effect.
        /// </summary>
        public double ScaleValue => Math.Abs(Value);
        public BimPlusStructuralPointConnection ReferenceNode { get; set; }
        public string ReferenceNodeName { get; set; }
        public BimPlusStructuralCurveMember ReferenceMember { get; set; }
        public string ReferenceMemberName { get; set; }
        /// <summary>
        /// Unlike in the curve load base, these placement settings are nullable, so an unset one
        /// reads as null rather than as the enum's default member.
        /// </summary>
        public CoordinateDefinition? CoordinateDefinition { get; set; }
        public Origin? Origin { get; set; }
        public ExtentOfForceOnBeam? Extent { get; set; }
        public double? RelativePositionX { get; set; }
        public double? AbsolutePositionX { get; set; }
        public int? Repeat { get; set; }
        public double? AbsoluteDeltaX { get; set; }
        public double? RelativeDeltaX { get; set; }
    }
}
