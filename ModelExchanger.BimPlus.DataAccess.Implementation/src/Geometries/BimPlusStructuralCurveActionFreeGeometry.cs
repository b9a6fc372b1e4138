/*
 * Draws a free curve load. Each curve of the action is converted and drawn on its own with the
 * same load parameters, and the pieces are merged into one green polyhedron. The injected scale
 * manager is queried by load case name for the drawing scale, given the object's scale value, and
 * for a maximum value that is passed on as the center distance.
 */
using System.Drawing;
using System.Linq;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using JetBrains.Annotations;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    ///     Provides convenience functions for working with structural curve action free's geometry.
    /// </summary>
    /// <seealso cref="ModelExchanger.BimPlus.DataAccess.Implementation.Geometries.BimPlusObjectGeometryBase{BimPlusStructuralCurveActionFree}" />
    [UsedImplicitly]
    public class BimPlusStructuralCurveActionFreeGeometry : BimPlusObjectGeometryBase<BimPlusStructuralCurveActionFree>
    {
        /// <summary>
        /// Source of per-load-case scale and maximum value; both are looked up by the load case
        /// name.
        /// </summary>
        private readonly IBimPlusScaleManager _scaleManager;
        private readonly IDrawing<StructuralCurveActionDrawingParameters> _curveActionDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralCurveActionFreeGeometry"/> class.
        /// </summary>
        /// <param name="curveActionDrawing">The drawing.</param>
        /// <param name="scaleManager">The scale manager.</param>
        public BimPlusStructuralCurveActionFreeGeometry([NotNull] IDrawing<StructuralCurveActionDrawingParameters> curveActionDrawing,
                                                        [NotNull] IBimPlusScaleManager scaleManager)
        {
            _curveActionDrawing = curveActionDrawing.IsNotNull(nameof(curveActionDrawing));
            _scaleManager = scaleManager.IsNotNull(nameof(scaleManager));
        }

        /// <summary>
        ///     Gets the geometry.
        /// </summary>
        /// <param name="bimPlusObject">The BIM plus object.</param>
        /// <returns>
        ///     Geometry.
        /// </returns>
        public override Polyeder GetGeometry(BimPlusStructuralCurveActionFree bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // Converted once up front so the loop below works on a fixed array.
            var curves = bimPlusObject.Curves.Select(x => x.ToGeometryCurve()).ToArray();

            uint color = (uint)Color.Green.ToArgb();

            var axis = bimPlusObject.Direction.ToAxis();
            var loadCaseName = bimPlusObject.LoadCase.Name;

            double scale = _scaleManager.Scale(loadCaseName, bimPlusObject.ScaleValue);

            // A local coordinate system marks the load as distributed and rules out transverse; a
            // non-local system counts as transverse only with Projection location. Example: Local
            // with Projection gives true/false, and non-local with Projection gives false/true.
            bool isDistributedForce = bimPlusObject.CoordinateSystem == AnalysisDataModel.Enums.CoordinateSystem.Local;
            bool isTransverse = !isDistributedForce && bimPlusObject.Location == AnalysisDataModel.Enums.Location.Projection;
            // The same maximum value is used for every curve of this action.
            double centerDistance = _scaleManager.GetMaxValueForLoadCase(loadCaseName);

            // Accumulator for all curves; with no curves it is returned holding only the color.
            var polyeder = new Polyeder(color);

            foreach (var curve in curves)
            {
                // Every curve gets the same scale, axis, values and flags, with Origin.Start fixed
                // and null as the last argument. A missing Value1 becomes its type's default,
                // while Value2 is passed unchanged.
                var parameters = new StructuralCurveActionDrawingParameters(curve, color, scale, axis, Origin.Start, bimPlusObject.Value1.GetValueOrDefault(), bimPlusObject.Value2, isDistributedForce, isTransverse, centerDistance, null);

                var data = _curveActionDrawing.Draw(parameters);

                // Each curve's drawing is folded into the shared polyhedron, so the result covers
                // all curves of the action.
                polyeder.Merge(data);
            }

            return polyeder;
        }
    }
}
