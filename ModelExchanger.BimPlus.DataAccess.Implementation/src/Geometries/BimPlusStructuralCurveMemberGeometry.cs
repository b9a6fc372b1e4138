/*
 * Draws a structural curve member. It uses the member's own colour, or gray when none is stored,
 * together with its local coordinate-system adjustment and every one of its curves.
 */
using System.Drawing;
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
    public class BimPlusStructuralCurveMemberGeometry :
        BimPlusObjectGeometryBase<BimPlusStructuralCurveMember>
    {
        private readonly IDrawing<StructuralCurveMemberDrawingParameters> _drawing;

        public BimPlusStructuralCurveMemberGeometry(
            IDrawing<StructuralCurveMemberDrawingParameters> drawing)
        {
            // Checked here so GetGeometry can call the drawing directly.
            drawing.IsNotNull(nameof(drawing));

            this._drawing = drawing;
        }

        public override Polyeder GetGeometry(
            BimPlusStructuralCurveMember bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // A stored colour is used as-is; only a null colour falls back to gray converted to an
            // unsigned ARGB value.
            var drawingParameters =
                new StructuralCurveMemberDrawingParameters(
                    bimPlusObject.Color ?? (uint)Color.Gray.ToArgb(),
                    bimPlusObject.LCSAdjustment.ToCoordinateSystemAdjustment(),
                    bimPlusObject.Curves.Select(x => x.ToGeometryCurve()).ToArray());

            return this._drawing.Draw(drawingParameters);
        }
    }
}
