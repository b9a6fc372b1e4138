/*
 * Builds the display polyeder for a free surface load from its boundary curves and load values.
 * The curves are converted in order into one loop. The distribution and direction are converted to
 * geometry types, the scale is taken from the scale manager by load case name and scale value, and
 * three load values are read from the load definition. Everything is handed to the injected
 * drawing as one parameter object.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using System.Linq;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    /// Represents the geometry of a <see cref="BimPlusStructuralSurfaceActionFree"/> that can be added to a polyeder
    /// </summary>
    public class BimPlusStructuralSurfaceActionFreeGeometry
        : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceActionFree>
    {
        private readonly IDrawing<StructuralSurfaceActionFreeDrawingParameters> _surfacActionFreeDrawing;
        private readonly IBimPlusScaleManager _scaleManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralSurfaceActionFreeGeometry"/> class.
        /// </summary>
        /// <param name="surfaceActionFreeDrawing">Drawing for structural surface action to use.</param>
        /// <param name="scaleManager">The scale manager.</param>
        public BimPlusStructuralSurfaceActionFreeGeometry(
            IDrawing<StructuralSurfaceActionFreeDrawingParameters> surfaceActionFreeDrawing,
            IBimPlusScaleManager scaleManager)
        {
            // IsNotNull returns the checked argument, so the check and the field assignment happen
            // in one step.
            _surfacActionFreeDrawing = surfaceActionFreeDrawing.IsNotNull(nameof(surfaceActionFreeDrawing));
            _scaleManager = scaleManager.IsNotNull(nameof(scaleManager));
        }

        /// <inheritdoc />
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceActionFree bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            // The scale depends on the load case name, so loads in the same case are scaled alike.
            var scale = _scaleManager.Scale(bimPlusObject.LoadCase.Name, bimPlusObject.ScaleValue);
            // The curve order is kept, because the loop is built from them in sequence and should
            // close into the load's outline.
            var curves = bimPlusObject
                .Curves
                .Select(x => x.ToGeometryCurve())
                .ToArray();
            var direction = bimPlusObject.Direction.ToAxis();
            var loop = new Loop(curves);
            var distribution = bimPlusObject.Distribution.ToGeometrySurfaceDistribution();
            // All three values are read whatever the distribution, and the drawing decides which
            // of them it uses.
            var value1 = bimPlusObject.LoadDefinition.GetLoadValueQ1();
            var value2 = bimPlusObject.LoadDefinition.GetLoadValueQ2();
            var value3 = bimPlusObject.LoadDefinition.GetLoadValueQ3();
            var parameters = new StructuralSurfaceActionFreeDrawingParameters(
                loop,
                distribution,
                direction,
                scale,
                value1,
                value2,
                value3);
            // The result is whatever the drawing builds; this method adds no faces or color of its
            // own.
            return _surfacActionFreeDrawing.Draw(parameters);
        }
    }
}
