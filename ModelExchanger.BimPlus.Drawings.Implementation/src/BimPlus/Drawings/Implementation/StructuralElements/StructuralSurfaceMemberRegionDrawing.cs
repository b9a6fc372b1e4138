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
    /// The structural surface member region drawing.
    /// </summary>
    public class StructuralSurfaceMemberRegionDrawing : IDrawing<StructuralSurfaceMemberRegionDrawingParameters>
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
        /// Initializes a new instance of the <see cref="StructuralSurfaceMemberRegionDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="curveDrawing">The curve drawing.</param>
        public StructuralSurfaceMemberRegionDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<CurveDrawingParameters> curveDrawing)
        {
            // Both dependencies are checked before either field is assigned.
            globalDrawingParameters.IsNotNull();
            curveDrawing.IsNotNull();

            _globalDrawingParameters = globalDrawingParameters;
            _curveDrawing = curveDrawing;
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralSurfaceMemberRegionDrawingParameters parameters)
        {
            parameters.IsNotNull();

            // Regions are always drawn grey, the same as openings.
            var polyeder = new Polyeder((uint)Color.Gray.ToArgb());

            foreach (var curve in parameters.Loop.Curves)
            {
                // Edges use half the beam thickness, which matches the opening outline.
                var curveDrawingParameters = new CurveDrawingParameters(polyeder, curve, null, _globalDrawingParameters.BeamThickness / 2);
                _curveDrawing.Draw(curveDrawingParameters);
            }

            return polyeder;
        }
    }
}
