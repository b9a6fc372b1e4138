using System.Drawing;
using System.Linq;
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
    /// The structural surface connection drawing.
    /// </summary>
    public class StructuralSurfaceConnectionDrawing : IDrawing<StructuralSurfaceConnectionDrawingParameters>
    {
        /// <summary>
        /// The triangle drawing.
        /// </summary>
        private readonly IDrawing<TriangleDrawingParameters> _triangleDrawing;

        /// <summary>
        /// The global drawing parameters.
        /// </summary>
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralSurfaceConnectionDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="triangleDrawing">The triangle drawing.</param>
        public StructuralSurfaceConnectionDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<TriangleDrawingParameters> triangleDrawing)
        {
            // The null checks return the checked value, so each check and its assignment happen in
            // one step.
            _globalDrawingParameters = globalDrawingParameters.IsNotNull();
            _triangleDrawing = triangleDrawing.IsNotNull();
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralSurfaceConnectionDrawingParameters parameters)
        {
            parameters.IsNotNull();

            // Surface connections always use this fixed colour, whatever the model colour is.
            var polyeder = new Polyeder((uint)Color.Green.ToArgb());

            foreach (var curve in parameters.Loop.Curves)
            {
                // The sample positions along each curve are spaced by the global support spread in
                // metres, so a smaller spread draws more triangles.
                var positions = curve.GetPositions(_globalDrawingParameters.SupportSpread.Meters).ToArray();
                foreach (var relativePosition in positions)
                {
                    // Each triangle is oriented by the local frame of the curve at that relative
                    // position, so it follows the direction of the curve.
                    var coordinateSystem = curve.GetCoordinateSystemOnRelativePosition(relativePosition);

                    // All triangles share one polyeder and use the global support size and line
                    // thickness, so every connection looks the same.
                    var trianglesParameters = new TriangleDrawingParameters(
                        polyeder,
                        coordinateSystem,
                        _globalDrawingParameters.SupportSize,
                        _globalDrawingParameters.LineThickness);
                    _triangleDrawing.Draw(trianglesParameters);
                }
            }

            return polyeder;
        }
    }
}
