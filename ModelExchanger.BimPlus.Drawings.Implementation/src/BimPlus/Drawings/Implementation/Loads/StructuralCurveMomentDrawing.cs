using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    #pragma warning disable S1200
    /// <summary>
    /// The structural curve moment drawing.
    /// </summary>
    public sealed class StructuralCurveMomentDrawing : StructuralCurveLoadBaseDrawing, IDrawing<StructuralCurveMomentDrawingParameters>
    #pragma warning restore S1200
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveMomentDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="arrowDrawing">The arrow drawing.</param>
        public StructuralCurveMomentDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<ArrowDrawingParameters> arrowDrawing)
            : base(globalDrawingParameters, arrowDrawing)
        {
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralCurveMomentDrawingParameters parameters)
        {
            // Moments are drawn as curved arrows without rails.
            return DrawArrows(parameters, true);
        }
    }
}
