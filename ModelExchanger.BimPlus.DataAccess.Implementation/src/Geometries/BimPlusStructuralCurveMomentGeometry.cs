/*
 * Builds the drawn shape of a moment load spread along a curve. It first finds the curve of the
 * element the load acts on, trims it to the loaded stretch and then hands it to the injected
 * drawing. The drawing also gets a green colour, the load case's scale and maximum value, the
 * axis, the origin, both load values and, for local loads, a coordinate system adjustment. When no
 * single curve can be found, an empty green polyhedron comes back instead. A force action that is
 * not handled, or a bad edge number, throws.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using UnitsNet;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public sealed class BimPlusStructuralCurveMomentGeometry : BimPlusObjectGeometryBase<BimPlusStructuralCurveMoment>
    {
        /// <summary>
        /// Gives the scale for each load case and the largest value in that load case, both looked
        /// up by load case name.
        /// </summary>
        private readonly IBimPlusScaleManager scaleManager;
        private readonly IDrawing<StructuralCurveMomentDrawingParameters> structuralCurveMomentDrawing;

        /// <summary>
        /// Both dependencies go through IsNotNull, and the value it returns is what gets stored.
        /// </summary>
        public BimPlusStructuralCurveMomentGeometry(IBimPlusScaleManager scaleManager, IDrawing<StructuralCurveMomentDrawingParameters> structuralCurveMomentDrawing)
        {
            this.scaleManager = scaleManager.IsNotNull(nameof(scaleManager));
            this.structuralCurveMomentDrawing = structuralCurveMomentDrawing.IsNotNull(nameof(structuralCurveMomentDrawing));
        }

        public override Polyeder GetGeometry(BimPlusStructuralCurveMoment bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // Color.Green as ARGB is 0xFF008000, a negative int, so the cast to uint keeps the
            // same bits as an opaque colour value.
            uint color = (uint)System.Drawing.Color.Green.ToArgb();

            Axis axis = bimPlusObject.Direction.ToAxis();
            // A load counts as local only for CoordinateSystem.Local, and negative is only
            // possible for a global load. For example, a global load placed at Location.Projection
            // gives local false and negative true, while any local load gives negative false.
            var local = bimPlusObject.CoordinateSystem == ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local;
            var negative = !local && bimPlusObject.Location == Location.Projection;

            // The scale comes from the load case name and the object's own ScaleValue, and
            // scaleFactor is that load case's maximum value, so loads in one case are drawn to a
            // common size.
            var scale = this.scaleManager.Scale(bimPlusObject.LoadCase.Name, bimPlusObject.ScaleValue);
            var scaleFactor = this.scaleManager.GetMaxValueForLoadCase(bimPlusObject.LoadCase.Name);
            Infrastructure.Geometry.Enums.Origin origin = bimPlusObject.Origin.ToGeometryOrigin();

            // This is null for global loads, which tells the drawing to use no local frame.
            var adjustment = GetCoordinateSystemAdjustment(bimPlusObject);

            var curve = GetCurve(bimPlusObject);

            // The curve is null when the beam, the rib or the internal edge has more than one
            // segment, so such loads draw as an empty polyhedron.
            if (curve is null)
            {
                return new Polyeder(color);
            }

            bool relativeCoordinates = bimPlusObject.CoordinateDefinition == CoordinateDefinition.Relative;

            // The start and end values for the chosen definition must be set, because .Value on an
            // empty nullable throws InvalidOperationException.
            if (relativeCoordinates)
            {
                curve = curve.GetRelativePart(bimPlusObject.StartPointRelative.Value, bimPlusObject.EndPointRelative.Value, bimPlusObject.Origin.ToGeometryOrigin());
            }
            else
            {
                curve = curve.GetAbsolutePart(bimPlusObject.StartPointAbsolute.Value, bimPlusObject.EndPointAbsolute.Value, bimPlusObject.Origin.ToGeometryOrigin());
            }

            StructuralCurveMomentDrawingParameters parameters = new StructuralCurveMomentDrawingParameters(
                    curve,
                    color,
                    scale,
                    axis,
                    origin,
                    bimPlusObject.Value1,
                    bimPlusObject.Value2,
                    local,
                    negative,
                    scaleFactor,
                    adjustment);

            // The shape that comes back is what this geometry gives for the load.
            return this.structuralCurveMomentDrawing.Draw(parameters);
        }

        /// <summary>
        /// Returns null for global loads. For a local load it takes the frame from the element the
        /// load acts on. Rib, subregion and opening loads try Member2D first and then
        /// Member2DVarying, and give null if neither one is present.
        /// </summary>
        private CoordinateSystemAdjustment GetCoordinateSystemAdjustment(BimPlusStructuralCurveMoment bimPlusObject)
        {
            if (bimPlusObject.CoordinateSystem != ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local)
            {
                return null;
            }

            switch (bimPlusObject.ForceAction)
            {
                case BimPlusCurveForceAction.OnBeam:
                    return bimPlusObject.ReferenceMember.LCSAdjustment.ToCoordinateSystemAdjustment();
                case BimPlusCurveForceAction.OnEdge:
                    // For an edge load, the load object itself supplies the adjustment.
                    return bimPlusObject.ToCoordinateSystemAdjustment();
                case BimPlusCurveForceAction.OnRib:
                    return bimPlusObject.ReferenceMemberRib?.Member2D?.ToCoordinateSystemAdjustment()
                            ?? bimPlusObject.ReferenceMemberRib?.Member2DVarying?.ToCoordinateSystemAdjustment();
                case BimPlusCurveForceAction.OnSubregionEdge:
                    return bimPlusObject.Member2DRegion?.Member2D?.ToCoordinateSystemAdjustment()
                            ?? bimPlusObject.Member2DRegion?.Member2DVarying?.ToCoordinateSystemAdjustment();
                case BimPlusCurveForceAction.OnOpeningEdge:
                    return bimPlusObject.Member2DOpening?.Member2D?.ToCoordinateSystemAdjustment()
                            ?? bimPlusObject.Member2DOpening?.Member2DVarying?.ToCoordinateSystemAdjustment();
                case BimPlusCurveForceAction.OnInternalEdge:
                    return bimPlusObject.InternalEdge.ToCoordinateSystemAdjustment();
                default:
                    // Any force action not listed here is rejected, the same way GetCurve rejects
                    // it.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Picks the base curve by force action. Beam and rib loads take the first of their curves,
        /// and only when they have no more than one; otherwise the result is null.
        /// </summary>
        private Curve GetCurve(BimPlusStructuralCurveMoment bimPlusObject)
        {
            BimPlusCurveForceAction forceAction = bimPlusObject.ForceAction;

            switch (forceAction)
            {
                case BimPlusCurveForceAction.OnBeam:
                    if (bimPlusObject.ReferenceMember.Curves.Count > 1)
                    {
                        return null;
                    }

                    return bimPlusObject.ReferenceMember.Curves[0].ToGeometryCurve();
                case BimPlusCurveForceAction.OnEdge:
                // Plain edges and internal edges share one lookup, which tells them apart by
                // whether Edge is set.
                case BimPlusCurveForceAction.OnInternalEdge:
                    return this.GetCurveForOnEdge(bimPlusObject);
                case BimPlusCurveForceAction.OnRib:
                    if (bimPlusObject.ReferenceMemberRib.Curves.Count > 1)
                    {
                        return null;
                    }

                    return bimPlusObject.ReferenceMemberRib.Curves[0].ToGeometryCurve();
                case BimPlusCurveForceAction.OnSubregionEdge:
                    // Edge is a 1-based number, so Edge 3 reads edges[2]. A missing, zero or
                    // negative number throws before any indexing.
                    if (!bimPlusObject.Edge.HasValue || bimPlusObject.Edge.Value <= 0)
                    {
                        throw new Exception("Edge not set correctly on StructuralCurveAction");
                    }

                    var edges = bimPlusObject.Member2DRegion.Edges;
                    var edge = edges[bimPlusObject.Edge.Value - 1];
                    return edge.ToGeometryCurve();
                case BimPlusCurveForceAction.OnOpeningEdge:
                    if (!bimPlusObject.Edge.HasValue || bimPlusObject.Edge.Value <= 0)
                    {
                        throw new Exception("Edge not set correctly on StructuralCurveAction");
                    }

                    var edgesOnOpening = bimPlusObject.Member2DOpening.Edges;
                    var edgeOnOpening = edgesOnOpening[bimPlusObject.Edge.Value - 1];
                    return edgeOnOpening.ToGeometryCurve();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private Curve GetCurveForOnEdge(BimPlusStructuralCurveMoment bimPlusObject)
        {
            Models.Subtypes.BimPlusCurve<Models.StructuralElements.BimPlusStructuralPointConnection> bimPlusCurve;
            // The internal edge path is taken only when no edge number is given and an internal
            // edge exists. It accepts a single segment and returns null for more than one.
            if (!bimPlusObject.Edge.HasValue && bimPlusObject.InternalEdge is not null)
            {
                if (bimPlusObject.InternalEdge.Segments.Count > 1)
                {
                    return null;
                }

                bimPlusCurve = bimPlusObject.InternalEdge.Segments.First();
            }
            else
            {
                // With an edge number, the 1-based number indexes the edges of Member2D.
                // Member2DVarying is used only when Member2D is null, and the call throws if both
                // are null.
                if (!bimPlusObject.Edge.HasValue || bimPlusObject.Edge.Value <= 0)
                {
                    throw new Exception("Edge not set correctly on StructuralCurveAction");
                }

                var index = bimPlusObject.Edge.Value - 1;

                if (bimPlusObject.Member2D is not null)
                {
                    bimPlusCurve = bimPlusObject.Member2D.Edges[index];
                } 
                else if (bimPlusObject.Member2DVarying is not null)
                {
                    bimPlusCurve = bimPlusObject.Member2DVarying.Edges[index];
                } 
                else
                {
                    throw new Exception("2D Member or 2D Member Varying not set correctly on StructuralCurveAction");
                }
            }

            return bimPlusCurve.ToGeometryCurve();
        }
    }
}
