/*
 * Draws a single opening of a structural surface member by turning its edges, in order, into one
 * loop. Only that loop goes to the injected drawing; no size, colour or parent data is used, so
 * the result depends on the edges alone.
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
    public sealed class BimPlusStructuralSurfaceMemberOpeningGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceMemberOpening>
    {
        private readonly IDrawing<StructuralSurfaceMemberOpeningDrawingParameters> _drawing;

        public BimPlusStructuralSurfaceMemberOpeningGeometry(IDrawing<StructuralSurfaceMemberOpeningDrawingParameters> drawing)
        {
            // The drawing is required, so a null one fails at construction rather than later when
            // drawing.
            Guard.IsNotNull(drawing, "drawing");
            _drawing = drawing;
        }

        /// <summary>
        /// retrieve the geometry of the bimPlusObject where the coordinate system is in GCS.
        /// </summary>
        /// <param name="bimPlusObject">parameters of the member to be exported.</param>
        /// <returns>geometry of the member</returns>
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceMemberOpening bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, "bimPlusObject");

            // Edges must be non-null, because Select throws ArgumentNullException on a null
            // source.
            var curves = bimPlusObject.Edges.Select(x => x.ToGeometryCurve()).ToArray();
            var loop = new Loop(curves);
            var drawingParameters = new StructuralSurfaceMemberOpeningDrawingParameters(loop);
            return _drawing.Draw(drawingParameters);
        }
    }
}
