/*
 * Builds the drawable geometry of a connection lying on one edge of a 2D member. The edge comes
 * from either the plain or the varying 2D member and is trimmed to the connection's start and end
 * points. The trimmed curve is drawn in green through the injected surface-edge drawing. The
 * connection's coordinate definition decides whether trimming uses relative or absolute points,
 * both measured from the connection's origin.
 */
using System;
using System.Drawing;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using JetBrains.Annotations;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    ///     Provides convenience functions for working with surface edge's geometry.
    /// </summary>
    /// <seealso cref="ModelExchanger.BimPlus.DataAccess.Implementation.Geometries.BimPlusObjectGeometryBase{BimPlusRelConnectsSurfaceEdge}" />
    [UsedImplicitly]
    public class BimPlusRelConnectsSurfaceEdgeGeometry : BimPlusObjectGeometryBase<BimPlusRelConnectsSurfaceEdge>
    {
        /// <summary>
        /// Receives the trimmed curve and color and produces the polyhedron; assigned only in the
        /// constructor.
        /// </summary>
        private readonly IDrawing<RelConnectsSurfaceEdgeDrawingParameters> _relConnectsSurfaceEdgeDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusRelConnectsSurfaceEdgeGeometry"/> class.
        /// </summary>
        /// <param name="relConnectsSurfaceEdgeDrawing">The drawing.</param>
        public BimPlusRelConnectsSurfaceEdgeGeometry([NotNull] IDrawing<RelConnectsSurfaceEdgeDrawingParameters> relConnectsSurfaceEdgeDrawing)
        {
            relConnectsSurfaceEdgeDrawing.IsNotNull(nameof(relConnectsSurfaceEdgeDrawing));

            _relConnectsSurfaceEdgeDrawing = relConnectsSurfaceEdgeDrawing;
        }

        /// <summary>
        ///     Gets the geometry.
        /// </summary>
        /// <param name="bimPlusObject">The BIM plus object.</param>
        /// <returns>
        ///     Geometry.
        /// </returns>
        public override Polyeder GetGeometry(BimPlusRelConnectsSurfaceEdge bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // Edge is one-based, so Edge 3 reads Edges[2].
            int index = bimPlusObject.Edge - 1;

            Curve curve;
            // Member2D wins when both members are set; when neither is set the method throws
            // before any curve or drawing is produced.
            if (bimPlusObject.Member2D != null)
            {
                curve = bimPlusObject.Member2D.Edges[index].ToGeometryCurve();
            }
            else if (bimPlusObject.Member2DVarying != null)
            {
                curve = bimPlusObject.Member2DVarying.Edges[index].ToGeometryCurve();
            }
            else
            {
                throw new Exception("2D Member or 2D Member Varying not set properly on BIM+ object");
            }

            uint color = (uint)Color.Green.ToArgb();

            // Only the Relative definition uses the relative start and end points; every other
            // definition falls through to the absolute ones.
            if (bimPlusObject.CoordinateDefinition == AnalysisDataModel.Enums.CoordinateDefinition.Relative)
            {
                curve = curve.GetRelativePart(bimPlusObject.StartPointRelative.Value, bimPlusObject.EndPointRelative.Value, bimPlusObject.Origin.ToGeometryOrigin());
            }
            else
            {
                curve = curve.GetAbsolutePart(bimPlusObject.StartPointAbsolute.Value, bimPlusObject.EndPointAbsolute.Value, bimPlusObject.Origin.ToGeometryOrigin());
            }

            // Only the trimmed part of the edge is drawn, not the whole edge.
            var parameters = new RelConnectsSurfaceEdgeDrawingParameters(curve, color);
            return _relConnectsSurfaceEdgeDrawing.Draw(parameters);
        }
    }
}
