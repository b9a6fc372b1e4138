/*
 * Draws a structural point connection as a blue symbol at its X, Y and Z position. Each coordinate
 * is wrapped as a UnitsNet length before the injected drawing builds the Polyeder.
 */
using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralPointConnectionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralPointConnection>
    {
        private readonly IDrawing<StructuralPointConnectionDrawingParameters> drawing;

        public BimPlusStructuralPointConnectionGeometry(IDrawing<StructuralPointConnectionDrawingParameters> drawing)
        {
            // The drawing must be supplied, because GetGeometry calls it without a further check.
            Guard.IsNotNull(drawing, nameof(drawing));
            this.drawing = drawing;
        }

        public override Polyeder GetGeometry(BimPlusStructuralPointConnection bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));

            // The raw X, Y and Z values are read as meters; no other unit conversion happens here.
            var param = new StructuralPointConnectionDrawingParameters(
                Length.FromMeters(bimPlusObject.X), 
                Length.FromMeters(bimPlusObject.Y), 
                Length.FromMeters(bimPlusObject.Z),
                (uint)Color.Blue.ToArgb());

            return drawing.Draw(param);
        }
    }
}
