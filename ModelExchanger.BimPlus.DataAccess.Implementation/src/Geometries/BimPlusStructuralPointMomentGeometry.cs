/*
 * Builds the display polyeder for a structural point moment by turning the load's data into
 * drawing parameters for an injected drawing. GetGeometry picks a path from the force action. On a
 * node, the moment sits at the reference node's coordinates. On a beam, it is placed along the
 * reference member's curve by position, origin, repeat count and spacing. Both paths use green, a
 * scale from the scale manager keyed by load case name and scale value, the axis taken from the
 * direction, and a flag for a negative value.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using System;
using System.Drawing;
using GarveNor.CodeContracts;
using Point = Infrastructure.Geometry.Point;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    /// Represents the geometry of a <see cref="BimPlusStructuralPointMoment"/> that can be added to a polyeder
    /// </summary>
    public class BimPlusStructuralPointMomentGeometry
        : BimPlusObjectGeometryBase<BimPlusStructuralPointMoment>
    {
        /// <summary>
        /// Receives the finished parameter object on either path; it alone produces the polyeder.
        /// </summary>
        private readonly IDrawing<StructuralPointMomentDrawingParameters> _structuralPointMomentDrawing;
        private readonly IBimPlusScaleManager _scaleManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralPointMomentGeometry"/> class.
        /// </summary>
        /// <param name="structuralPointMomentDrawing">Drawing for structural point moment to use.</param>
        /// <param name="scaleManager">The scale manager.</param>
        public BimPlusStructuralPointMomentGeometry(
            IDrawing<StructuralPointMomentDrawingParameters> structuralPointMomentDrawing,
            IBimPlusScaleManager scaleManager)
        {
            scaleManager.IsNotNull(nameof(scaleManager));
            structuralPointMomentDrawing.IsNotNull(nameof(structuralPointMomentDrawing));
            _structuralPointMomentDrawing = structuralPointMomentDrawing;
            _scaleManager = scaleManager;
        }

        /// <inheritdoc />
        public override Polyeder GetGeometry(BimPlusStructuralPointMoment bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            // Only OnBeam and OnNode are drawn; any other force action throws
            // NotSupportedException instead of returning an empty shape.
            switch (bimPlusObject.ForceAction)
            {
                case PointForceAction.OnBeam:
                    return GetGeometryForOnBeam(bimPlusObject);
                case PointForceAction.OnNode:
                    return GetGeometryForOnNode(bimPlusObject);
                default:
                    throw new NotSupportedException();
            }
        }

        private Polyeder GetGeometryForOnNode(BimPlusStructuralPointMoment bimPlusObject)
        {
            // The node case needs no member curve, so the position is simply the reference node's
            // coordinates.
            var position = new Point(
                bimPlusObject.ReferenceNode.X,
                bimPlusObject.ReferenceNode.Y,
                bimPlusObject.ReferenceNode.Z);
            var axis = bimPlusObject.Direction.ToAxis();
            // ToArgb gives a signed int whose alpha byte makes it negative for opaque green; the
            // uint cast keeps the same bits as the packed color.
            var polyederColor = Color.Green.ToArgb();
            var scale = _scaleManager.Scale(bimPlusObject.LoadCase.Name, bimPlusObject.ScaleValue);
            // Only the sign of the value reaches the drawing, so a value of -5 and one of -500
            // give the same flag; size comes from scale alone.
            var isNegative = bimPlusObject.Value < 0;
            // Passes null for the coordinate system adjustment, because a node has no member whose
            // local axes could apply.
            var parameters = new StructuralPointMomentDrawingParameters(position, axis, scale, (uint)polyederColor, isNegative, null);
            return _structuralPointMomentDrawing.Draw(parameters);
        }

        private Polyeder GetGeometryForOnBeam(BimPlusStructuralPointMoment bimPlusObject)
        {
            var axis = bimPlusObject.Direction.ToAxis();
            var polyederColor = Color.Green.ToArgb();
            var scale = _scaleManager.Scale(bimPlusObject.LoadCase.Name, bimPlusObject.ScaleValue);
            var isNegative = bimPlusObject.Value < 0;
            // For local coordinates the member's LCS adjustment is converted and passed on; global
            // coordinates pass null, so no adjustment is applied.
            var coordinateSystemAdjustment = bimPlusObject.CoordinateSystem == ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local
                ? bimPlusObject.ReferenceMember.LCSAdjustment.ToCoordinateSystemAdjustment()
                : null;

            // One flag picks both the position and the spacing from the same family, so relative
            // and absolute values are never mixed.
            var useRelativeCoordinates = bimPlusObject.CoordinateDefinition == CoordinateDefinition.Relative;
            var positionX = useRelativeCoordinates ? bimPlusObject.RelativePositionX.Value : bimPlusObject.AbsolutePositionX.Value;
            var deltaX = useRelativeCoordinates ? bimPlusObject.RelativeDeltaX : bimPlusObject.AbsoluteDeltaX;

            var repeat = bimPlusObject.Repeat;

            // A member made of several curves yields an empty green polyeder rather than a placed
            // moment.
            if (bimPlusObject.ReferenceMember.Curves.Count > 1)
            {
                return new Polyeder((uint)polyederColor);
            }

            var curve = bimPlusObject.ReferenceMember.Curves[0].ToGeometryCurve();
            // When no origin is set, the default of the geometry Origin enum is used.
            var origin = bimPlusObject.Origin?.ToGeometryOrigin() ?? default(Infrastructure.Geometry.Enums.Origin);
            var parameters = new StructuralPointMomentDrawingParameters(
                curve,
                useRelativeCoordinates,
                positionX,
                origin,
                repeat,
                deltaX,
                axis,
                scale,
                (uint)polyederColor,
                isNegative,
                coordinateSystemAdjustment);
            return _structuralPointMomentDrawing.Draw(parameters);
        }
    }
}
