/*
 * Builds one polyhedron for a structural curve member by passing each of its curves to an injected
 * curve drawing. The result is created first in the member's colour and handed inside every
 * CurveDrawingParameters, so the geometry of all curves collects in that single shared Polyeder,
 * which is then returned.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using static GarveNor.CodeContracts.Guard;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;


namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    /// <summary>
    /// Draws each curve of a member as a beam of global thickness in the member's colour.
    /// </summary>
    public class StructuralCurveMemberDrawing : IDrawing<StructuralCurveMemberDrawingParameters>
    {
        private readonly IDrawing<CurveDrawingParameters> _curveDrawing;
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        /// <summary>
        /// Both dependencies are guarded here, so Draw can use them without further checks.
        /// </summary>
        public StructuralCurveMemberDrawing(IDrawing<CurveDrawingParameters> curveDrawing, IGlobalDrawingParameters globalDrawingParameters)
        {
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            Guard.IsNotNull(curveDrawing, nameof(curveDrawing));
            _curveDrawing = curveDrawing;
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(StructuralCurveMemberDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));
            Polyeder result = new Polyeder(parameters.Color);
            foreach (var curve in parameters.Curves)
            {
                // The adjustment is passed through so the cross section follows the member's local
                // frame.
                var curveParameters = new CurveDrawingParameters(result, curve, parameters.CoordinateSystemAdjustment,
                    _globalDrawingParameters.BeamThickness);
                // Any value this call returns is discarded; the geometry reaches the output only
                // through the result object carried in curveParameters.
                _curveDrawing.Draw(curveParameters);
            }

            // With an empty Curves sequence, the returned Polyeder holds no geometry, only its
            // colour.
            return result;
        }
    }
}
