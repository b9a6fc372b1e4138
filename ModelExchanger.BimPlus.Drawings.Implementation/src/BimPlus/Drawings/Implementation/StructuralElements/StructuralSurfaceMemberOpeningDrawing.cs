using System.Drawing;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

#pragma warning disable S1200
// ReSharper disable once CheckNamespace
namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
#pragma warning restore S1200
{
    /// <summary>
    /// The structural surface member opening drawing.
    /// </summary>
    public class StructuralSurfaceMemberOpeningDrawing : IDrawing<StructuralSurfaceMemberOpeningDrawingParameters>
    {
        /// <summary>
        /// The global drawing parameters.
        /// </summary>
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        /// <summary>
        /// The curve drawing.
        /// </summary>
        private readonly IDrawing<CurveDrawingParameters> _curveDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralSurfaceMemberOpeningDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="curveDrawing">The curve drawing.</param>
        public StructuralSurfaceMemberOpeningDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<CurveDrawingParameters> curveDrawing)
        {
            // Both dependencies are checked before either field is assigned.
            curveDrawing.IsNotNull();
            globalDrawingParameters.IsNotNull();

            _globalDrawingParameters = globalDrawingParameters;
            _curveDrawing = curveDrawing;
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralSurfaceMemberOpeningDrawingParameters parameters)
        {
            parameters.IsNotNull();

            // Openings are always drawn grey, whatever the model colour is.
            var polyeder = new Polyeder((uint)Color.Gray.ToArgb());

            foreach (var curve in parameters.Loop.Curves)
            {
                // Each edge is drawn as a tube of half the beam thickness, which keeps openings
                // visibly thinner than beams. The null argument leaves the curve frame to the
                // curve drawing.
                var curveDrawingParameters = new CurveDrawingParameters(polyeder, curve, null, _globalDrawingParameters.BeamThickness / 2);
                _curveDrawing.Draw(curveDrawingParameters);
            }

            return polyeder;
        }
    }
}
