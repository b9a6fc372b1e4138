/*
 * Draws a point load either at a structural node or along a beam, and GetGeometry chooses the path
 * from ForceAction. Both paths get the arrow length from the scale manager by load case name and
 * scale value, and negate it for positive values. The node path places a single arrow at the
 * reference node's coordinates. The beam path passes the member's curve, the relative or absolute
 * position, origin, repeat count and spacing to the drawing, together with the member's local
 * adjustment when the load uses local coordinates. A member with more than one curve yields an
 * empty green Polyeder.
 */
using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralPointActionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralPointAction>
    {
        private readonly IDrawing<StructuralPointActionDrawingParameters> _pointActionDrawing;
        private readonly IBimPlusScaleManager _scaleManager;

        public BimPlusStructuralPointActionGeometry(IDrawing<StructuralPointActionDrawingParameters> pointActionDrawing, IBimPlusScaleManager scaleManager)
        {
            // Guard.IsNotNull hands back the checked value here, so each check and its assignment
            // happen in one step.
            _pointActionDrawing = Guard.IsNotNull(pointActionDrawing, nameof(pointActionDrawing));
            _scaleManager = Guard.IsNotNull(scaleManager, nameof(scaleManager));
        }

        public override Polyeder GetGeometry(BimPlusStructuralPointAction bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));

            switch (bimPlusObject.ForceAction)
            {
                case AnalysisDataModel.Enums.PointForceAction.OnBeam:
                    return GetGeometryForOnBeam(bimPlusObject);
                case AnalysisDataModel.Enums.PointForceAction.OnNode:
                    return GetGeometryForOnNode(bimPlusObject);
                default:
                    // Any ForceAction other than OnBeam or OnNode is rejected.
                    throw new System.NotSupportedException();
            }
        }

        private Polyeder GetGeometryForOnNode(BimPlusStructuralPointAction bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject.ReferenceNode, nameof(bimPlusObject.ReferenceNode));

            var refNode = bimPlusObject.ReferenceNode;
            var point = new Infrastructure.Geometry.Point(refNode.X, refNode.Y, refNode.Z);
            uint actionColor = (uint)Color.Green.ToArgb(); // Alpha=255, RGB = 0,128,0

            var axis = bimPlusObject.Direction.ToAxis();
            var loadCaseName = bimPlusObject.LoadCase.Name;
            var length = _scaleManager.Scale(loadCaseName, bimPlusObject.ScaleValue);

            // As in the node path, a scaled length of 2 with Value 5 becomes -2, so the arrow is
            // flipped for positive loads.
            if (bimPlusObject.Value > 0)
                length *= -1;

            var parameters = new StructuralPointActionDrawingParameters(point, actionColor, length, axis, null);

            return _pointActionDrawing.Draw(parameters);
        }

        private Polyeder GetGeometryForOnBeam(BimPlusStructuralPointAction bimPlusObject)
        {
            uint actionColor = (uint)Color.Green.ToArgb(); // Alpha=255, RGB = 0,128,0

            // Only single-curve members are drawn; multi-curve members get an empty green Polyeder
            // instead of a load symbol.
            if (bimPlusObject.ReferenceMember.Curves.Count > 1)
                return new Polyeder(actionColor);

            Guard.IsNotNull(bimPlusObject.Origin, nameof(bimPlusObject.Origin));
            Guard.IsNotNull(bimPlusObject.ReferenceMember, nameof(bimPlusObject.ReferenceMember));

            var axis = bimPlusObject.Direction.ToAxis();
            // The adjustment comes from the reference member's LCS data and is used only when the
            // load is given in local coordinates.
            var lcsAdjustment = bimPlusObject.CoordinateSystem == AnalysisDataModel.Enums.CoordinateSystem.Local ? bimPlusObject.ReferenceMember.LCSAdjustment.ToCoordinateSystemAdjustment() : null;
            
            var loadCaseName = bimPlusObject.LoadCase.Name;
            var length = _scaleManager.Scale(loadCaseName, bimPlusObject.ScaleValue);

            if (bimPlusObject.Value > 0)
                length *= -1;

            var relative = bimPlusObject.CoordinateDefinition == AnalysisDataModel.Enums.CoordinateDefinition.Relative;
            // The nullable position matching the coordinate definition must be set, since .Value
            // throws on null.
            var value = relative ? bimPlusObject.RelativePositionX.Value : bimPlusObject.AbsolutePositionX.Value;
            var curve = bimPlusObject.ReferenceMember.Curves[0].ToGeometryCurve();
            // The spacing between repeated loads is taken from the same kind of coordinate,
            // relative or absolute, as the position.
            var deltaX = relative ? bimPlusObject.RelativeDeltaX : bimPlusObject.AbsoluteDeltaX;

            // This constructor carries the curve-based placement, unlike the point-based one used
            // for nodes.
            var parameters = new StructuralPointActionDrawingParameters(curve, relative, value, bimPlusObject.Origin.Value.ToGeometryOrigin(), bimPlusObject.Repeat, deltaX, actionColor, length, axis, lcsAdjustment);

            return _pointActionDrawing.Draw(parameters);
        }
    }
}
