/*
 * Turns a structural edge connection into a drawable Polyeder. GetGeometry takes the edge curve
 * from whichever referenced member is set and trims it to the connection's relative or absolute
 * start and end. It then passes the curve, six constraint types and an optional local-coordinate
 * adjustment to the injected edge-connection drawing. If no usable curve is found, an empty green
 * Polyeder is returned and the drawing is not called. GetLcsAdjustment is consulted only for local
 * coordinate systems, and it prefers the connection's own adjustment over one derived from the
 * referenced member.
 */
using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralEdgeConnectionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralEdgeConnection>
    {
        /// <summary>
        /// Injected drawing that builds the final Polyeder from the assembled parameters; the
        /// constructor rejects null, so GetGeometry can use it without a check.
        /// </summary>
        private readonly IDrawing<StructuralEdgeConnectionDrawingParameters> structuralEdgeConnectionDrawing;

        public BimPlusStructuralEdgeConnectionGeometry(IDrawing<StructuralEdgeConnectionDrawingParameters> structuralEdgeConnectionDrawing)
        {
            Guard.IsNotNull(structuralEdgeConnectionDrawing, nameof(structuralEdgeConnectionDrawing));
            this.structuralEdgeConnectionDrawing = structuralEdgeConnectionDrawing;
        }

        public override Polyeder GetGeometry(BimPlusStructuralEdgeConnection bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));

            // For example, Edge 3 selects Edges[2] of whichever member is found below.
            var edge = bimPlusObject.Edge - 1; // BIMPLUS-Edge numbers are 1-based
            Infrastructure.Geometry.Curves.Curve curve;
            // The references are tested in a fixed order, so if several are set, the first
            // non-null one supplies the curve.
            if (bimPlusObject.Member2D != null)
                curve = bimPlusObject.Member2D.Edges[edge].ToGeometryCurve();
            else if (bimPlusObject.Member2DVarying != null)
                curve = bimPlusObject.Member2DVarying.Edges[edge].ToGeometryCurve();
            else if (bimPlusObject.Member2DRegion != null)
                curve = bimPlusObject.Member2DRegion.Edges[edge].ToGeometryCurve();
            else if (bimPlusObject.Member2DOpening != null)
                curve = bimPlusObject.Member2DOpening.Edges[edge].ToGeometryCurve();
            else if (bimPlusObject.InternalEdge != null)
                curve = bimPlusObject.InternalEdge.Segments.Count > 1 ? null : bimPlusObject.InternalEdge.Segments[0].ToGeometryCurve();
            else
                throw new System.Exception("Reference member not properly set on BimPlusStructuralEdgeConnection");

            uint actionColor = (uint)Color.Green.ToArgb(); // Alpha=255, RGB = 0,128,0

            // Return empty Polyeder if Curve is not valid
            if (curve == null)
                return new Polyeder(actionColor);

            // The six translation and rotation types are read through the shared constraints base
            // class and converted to geometry constraint types for the drawing.
            var startConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).TranslationXType.ToGeometryConstraintType();
            var endConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).TranslationYType.ToGeometryConstraintType();
            var startRotationConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).TranslationZType.ToGeometryConstraintType();
            var endRotationConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).RotationXType.ToGeometryConstraintType();
            var startWarpingConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).RotationYType.ToGeometryConstraintType();
            var endWarpingConstraint = ((BimPlusObjectWithConstraintsBase)bimPlusObject).RotationZType.ToGeometryConstraintType();

            var relative = bimPlusObject.CoordinateDefinition == AnalysisDataModel.Enums.CoordinateDefinition.Relative;

            // The matching pair of nullable start and end values must be set, because .Value
            // throws when it is null; both modes measure from the converted Origin.
            if (relative)
                curve = curve.GetRelativePart(bimPlusObject.StartPointRelative.Value, bimPlusObject.EndPointRelative.Value, bimPlusObject.Origin.ToGeometryOrigin());
            else
                curve = curve.GetAbsolutePart(bimPlusObject.StartPointAbsolute.Value, bimPlusObject.EndPointAbsolute.Value, bimPlusObject.Origin.ToGeometryOrigin());

            // A null adjustment is passed for any coordinate system other than Local.
            var lcsAdjustment = bimPlusObject.CoordinateSystem == AnalysisDataModel.Enums.CoordinateSystem.Local ? GetLcsAdjustment(bimPlusObject) : null;

            var param = new StructuralEdgeConnectionDrawingParameters(
                curve,
                actionColor,
                startConstraint,
                endRotationConstraint,
                endConstraint,
                startWarpingConstraint,
                startRotationConstraint,
                endWarpingConstraint,
                lcsAdjustment
                );

            return structuralEdgeConnectionDrawing.Draw(param);
        }

        /// <summary>
        /// Tries the connection's own adjustment first, then the region, opening and internal edge
        /// references in that order; Member2D and Member2DVarying are not consulted here.
        /// </summary>
        private Infrastructure.Geometry.CoordinateSystemAdjustment GetLcsAdjustment(BimPlusStructuralEdgeConnection bimPlusObject)
        {
            var adjustment = bimPlusObject.ToCoordinateSystemAdjustment();
            if (adjustment != null)
                return adjustment;

            if (bimPlusObject.Member2DRegion != null)
                return bimPlusObject.Member2DRegion.ToCoordinateSystemAdjustment();

            if (bimPlusObject.Member2DOpening != null)
                return bimPlusObject.Member2DOpening.ToCoordinateSystemAdjustment();

            if (bimPlusObject.InternalEdge != null)
                return bimPlusObject.InternalEdge.ToCoordinateSystemAdjustment();

            // Null when neither the connection nor any of the checked references yields an
            // adjustment.
            return null;
        }
    }
}
