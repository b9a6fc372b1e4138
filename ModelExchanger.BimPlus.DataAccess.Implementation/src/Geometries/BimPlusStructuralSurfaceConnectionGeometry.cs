/*
 * Converts a structural surface connection into geometry by turning the edges of its linked
 * surface object into a loop. Only that loop is passed to the injected drawing, with no colour,
 * thickness or scale, so the result depends on the outline alone.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public sealed class BimPlusStructuralSurfaceConnectionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceConnection>
    {
        private readonly IDrawing<StructuralSurfaceConnectionDrawingParameters> _surfaceConnectionDrawing;

        public BimPlusStructuralSurfaceConnectionGeometry(IDrawing<StructuralSurfaceConnectionDrawingParameters> surfaceConnectionDrawing)
        {
            // Guard.IsNotNull hands back the argument it checked, so the null check and the
            // assignment happen in one step.
            _surfaceConnectionDrawing = Guard.IsNotNull(surfaceConnectionDrawing, "surfaceConnectionDrawing");
        }

        /// <summary>
        /// retrieve the geometry of the bimPlusObject where the coordinate system is in GCS.
        /// </summary>
        /// <param name="bimPlusObject">parameters of the member to be exported.</param>
        /// <returns>geometry of the member</returns>
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceConnection bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, "bimPlusObject");

            Loop loop;
            // The region is tried first, then the plain 2D member, then the varying one. The first
            // non-null source supplies the edges, and each edge is converted to a geometry curve
            // in its stored order.
            if (bimPlusObject.Member2DRegion != null)
            {
                loop = new Loop(bimPlusObject.Member2DRegion.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }
            else if (bimPlusObject.Member2D != null)
            {
                loop = new Loop(bimPlusObject.Member2D.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }
            else if (bimPlusObject.Member2DVarying != null)
            {
                loop = new Loop(bimPlusObject.Member2DVarying.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }
            else
            {
                // Reached only when all three sources are null, so a connection without a linked
                // surface object cannot be drawn.
                throw new Exception("No 2D Member or 2D Member Varying data specified.");
            }

            var drawingParameters = new StructuralSurfaceConnectionDrawingParameters(loop);
            
            return _surfaceConnectionDrawing.Draw(drawingParameters);
        }
    }
}
