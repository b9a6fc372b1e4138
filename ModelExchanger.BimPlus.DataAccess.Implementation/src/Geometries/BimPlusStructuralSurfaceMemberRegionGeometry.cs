/*
 * Draws a region of a structural surface member. Its edges are converted in order into a single
 * loop, which is the only drawing parameter. The injected drawing renders it, and its Polyeder is
 * returned unchanged. Two regions with the same edges yield the same parameters.
 */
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
    public class BimPlusStructuralSurfaceMemberRegionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceMemberRegion>
    {
        private readonly IDrawing<StructuralSurfaceMemberRegionDrawingParameters> _structuralSurfaceMemberRegionDrawingParameters;
        public BimPlusStructuralSurfaceMemberRegionGeometry(IDrawing<StructuralSurfaceMemberRegionDrawingParameters> structuralSurfaceMemberRegionDrawingParameters)
        {
            // Guard.IsNotNull returns its argument after checking it, so a null drawing fails at
            // construction and the field is never null.
            _structuralSurfaceMemberRegionDrawingParameters = Guard.IsNotNull(structuralSurfaceMemberRegionDrawingParameters, "structuralSurfaceMemberRegionDrawingParameters");
        }

        /// <summary>
        /// retrieve the geometry of the bimPlusObject where the coordinate system is in GCS.
        /// </summary>
        /// <param name="bimPlusObject">parameters of the member to be exported.</param>
        /// <returns>geometry of the member</returns>
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceMemberRegion bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, "bimPlusObject");

            // Select and ToArray keep the stored edge order, so the loop follows the edges as
            // stored. A null Edges collection throws here.
            var curves = bimPlusObject.Edges.Select(x => x.ToGeometryCurve()).ToArray();
            var loop = new Loop(curves);
            var drawingParameters = new StructuralSurfaceMemberRegionDrawingParameters(loop);

            return _structuralSurfaceMemberRegionDrawingParameters.Draw(drawingParameters);
        }
    }
}
