/*
 * Converts each segment of a structural curve edge into a geometry curve, keeping the segment
 * order. It passes the resulting array to the injected drawing and returns the drawing's
 * polyhedron; no colour or constraint data is involved.
 */
using System.Linq;

using GarveNor.CodeContracts;

using Infrastructure.Geometry;

using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralCurveEdgeGeometry :
        BimPlusObjectGeometryBase<BimPlusStructuralCurveEdge>
    {
        private readonly IDrawing<StructuralCurveEdgeDrawingParameters> _curveEdgeDrawing;

        public BimPlusStructuralCurveEdgeGeometry(
            IDrawing<StructuralCurveEdgeDrawingParameters> curveEdgeDrawing)
        {
            // Validated in the constructor so GetGeometry can draw without checking.
            curveEdgeDrawing.IsNotNull(nameof(curveEdgeDrawing));

            this._curveEdgeDrawing = curveEdgeDrawing;
        }

        public override Polyeder GetGeometry(
            BimPlusStructuralCurveEdge bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // ToArray evaluates the conversion once; an edge with no segments gives an empty
            // array, which is passed on unchanged.
            var geometryCurves =
                bimPlusObject.Segments.Select(
                    x => x.ToGeometryCurve()).ToArray();

            var drawingParameters = new StructuralCurveEdgeDrawingParameters(geometryCurves);

            return
                this._curveEdgeDrawing.Draw(drawingParameters);
        }
    }
}
