using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    #pragma warning disable S1200
    /// <summary>
    /// The structural curve action drawing.
    /// </summary>
    public sealed class StructuralCurveActionDrawing : StructuralCurveLoadBaseDrawing, IDrawing<StructuralCurveActionDrawingParameters>
    #pragma warning restore S1200
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveActionDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="arrowDrawing">The arrow drawing.</param>
        public StructuralCurveActionDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<ArrowDrawingParameters> arrowDrawing)
            : base(globalDrawingParameters, arrowDrawing)
        {
        }

        /// <summary>
        /// Draws the arrows.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralCurveActionDrawingParameters parameters)
        {
            // Actions are drawn as straight arrows joined by top and bottom rails.
            return DrawArrows(parameters, false);
        }
    }
}
