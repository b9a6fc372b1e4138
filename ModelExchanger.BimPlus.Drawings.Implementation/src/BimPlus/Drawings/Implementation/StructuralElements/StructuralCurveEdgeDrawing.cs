/*
 * Draws every segment of a curve edge as a cylinder with radius 1.5 × BeamThickness, which is
 * 0.045 m by default. All cylinders go into one polyeder, whose colour is always Color.Blue. If
 * there are no segments, the polyeder is returned empty.
 */
using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public class StructuralCurveEdgeDrawing : IDrawing<StructuralCurveEdgeDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        private readonly IDrawing<CylinderDrawingParameters> _cylinderDrawing;

        public StructuralCurveEdgeDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<CylinderDrawingParameters> cylinderDrawing)
        {
            _globalDrawingParameters = Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _cylinderDrawing = Guard.IsNotNull(cylinderDrawing, nameof(cylinderDrawing));
        }

        public Polyeder Draw(StructuralCurveEdgeDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));

            // ToArgb returns a signed int, and Polyeder takes the colour as a uint, hence the
            // cast.
            Polyeder result = new Polyeder((uint)Color.Blue.ToArgb());
            var radius = 1.5 * _globalDrawingParameters.BeamThickness;
            foreach (var curve in parameters.Segments)
            {
                var cylinderParameters = new CylinderDrawingParameters(result, curve, radius);
                // The cylinder drawing adds its geometry to result, which is passed in the
                // parameters.
                _cylinderDrawing.Draw(cylinderParameters);
            }

            return result;
        }
    }
}
