/*
 * Draws a free point load as a green arrow at the load's own X, Y and Z coordinates, without
 * reference to any node or member. The arrow length comes from the injected scale manager, keyed
 * by the load case name and the load's scale value. The axis is taken from the load direction.
 */
using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralPointActionFreeGeometry : BimPlusObjectGeometryBase<BimPlusStructuralPointActionFree>
    {
        private readonly IDrawing<StructuralPointActionDrawingParameters> _structuralPointActionDrawing;
        private readonly IBimPlusScaleManager _scaleManager;

        public BimPlusStructuralPointActionFreeGeometry(IDrawing<StructuralPointActionDrawingParameters> structuralPointActionDrawing, IBimPlusScaleManager scaleManager)
        {
            Guard.IsNotNull(scaleManager, nameof(scaleManager));
            Guard.IsNotNull(structuralPointActionDrawing, nameof(structuralPointActionDrawing));

            _structuralPointActionDrawing = structuralPointActionDrawing;
            _scaleManager = scaleManager;
        }

        public override Polyeder GetGeometry(BimPlusStructuralPointActionFree bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));

            var point = new Infrastructure.Geometry.Point(bimPlusObject.X, bimPlusObject.Y, bimPlusObject.Z);
            uint actionColor = (uint)Color.Green.ToArgb(); // Alpha=255, RGB = 0,128,0
            var loadCaseName = bimPlusObject.LoadCase.Name;
            // The scale manager turns the load case name and the scale value into a display
            // length; LoadCase must be set or reading Name fails.
            var length = _scaleManager.Scale(loadCaseName, bimPlusObject.ScaleValue);

            var axis = bimPlusObject.Direction.ToAxis();

            // A positive Value negates the length, so a scaled length of 2 with Value 5 becomes
            // -2; zero or negative values keep the length as scaled.
            if (bimPlusObject.Value > 0)
                length *= -1;

            // No coordinate-system adjustment is passed for free loads.
            var parameters = new StructuralPointActionDrawingParameters(point, actionColor, length, axis, null);

            return _structuralPointActionDrawing.Draw(parameters);
        }
    }
}
