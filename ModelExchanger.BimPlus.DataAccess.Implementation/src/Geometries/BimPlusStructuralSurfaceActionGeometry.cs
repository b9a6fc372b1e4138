/*
 * Turns a structural surface action into drawable geometry. It takes the outline loop from
 * whichever linked surface object is present and combines it with the action direction, a
 * load-case scale factor, the local coordinate system adjustment and a fixed green colour. These
 * go to the injected drawing, and its Polyeder is returned unchanged.
 */
using System;
using System.Drawing;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralSurfaceActionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceAction>
    {
        /// <summary>
        /// Both collaborators are null-checked in the constructor, so GetGeometry can use them
        /// without further checks.
        /// </summary>
        private readonly IDrawing<StructuralSurfaceActionDrawingParameters> _surfaceActionDrawing;
        private readonly IBimPlusScaleManager _scaleManager;

        public BimPlusStructuralSurfaceActionGeometry(IDrawing<StructuralSurfaceActionDrawingParameters> surfaceActionDrawing, IBimPlusScaleManager scaleManager)
        {
            Guard.IsNotNull(scaleManager, "scaleManager");
            Guard.IsNotNull(surfaceActionDrawing, "surfaceActionDrawing");
            _surfaceActionDrawing = surfaceActionDrawing;
            _scaleManager = scaleManager;
        }

        public override Polyeder GetGeometry(BimPlusStructuralSurfaceAction bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, "bimPlusObject");

            var color = (uint)Color.Green.ToArgb();
            var loop = DetermineLoop(bimPlusObject);
            var actionDirection = bimPlusObject.Direction.ToAxis();
            var loadCaseName = bimPlusObject.LoadCase.Name;
            // The scale manager is queried once per call with the load case name and the object's
            // own ScaleValue. LoadCase must be set, because its Name is read before this call.
            var factor = _scaleManager.Scale(loadCaseName, bimPlusObject.ScaleValue);
            var localCoordinateSystemAdjustment = bimPlusObject.ToCoordinateSystemAdjustment();

            var drawingParameters = new StructuralSurfaceActionDrawingParameters(loop, actionDirection, color, factor, localCoordinateSystemAdjustment);

            return _surfaceActionDrawing.Draw(drawingParameters);
        }

        /// <summary>
        /// Checks the linked objects in a fixed order: region, distribution, plain 2D member, then
        /// varying 2D member. The loop is built from the first non-null one's edges, so if several
        /// are set only the earliest counts. If none is set, an exception is thrown.
        /// </summary>
        private Loop DetermineLoop(BimPlusStructuralSurfaceAction bimPlusObject)
        {
            if (bimPlusObject.Member2DRegion != null)
            {
                return new Loop(bimPlusObject.Member2DRegion.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }

            if (bimPlusObject.Member2DDistribution != null)
            {
                return new Loop(bimPlusObject.Member2DDistribution.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }

            if (bimPlusObject.Member2D != null)
            {
                return new Loop(bimPlusObject.Member2D.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }

            if (bimPlusObject.Member2DVarying != null)
            {
                return new Loop(bimPlusObject.Member2DVarying.Edges.Select(x => x.ToGeometryCurve()).ToArray());
            }

            throw new Exception("Unable to determine loop for StructuralSurfaceAction");
        }
    }
}
