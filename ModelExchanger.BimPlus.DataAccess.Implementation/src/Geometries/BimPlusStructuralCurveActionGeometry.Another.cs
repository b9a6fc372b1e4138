/*
 * Turns a structural curve load into a drawn polyhedron. GetGeometry finds the curve that carries
 * the load through GetCurve, which uses GetCurveForOnEdge for plain and internal edges. It trims
 * that curve to the load's relative or absolute start and end, gathers the scale, direction,
 * coordinate-system flags and an optional local-axis adjustment, and passes them all to the
 * injected drawing as one parameter object. When the carrier curve has more than one segment,
 * GetGeometry returns an empty polyhedron in the load color and draws nothing.
 */
using System;
using System.Drawing;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using ModelExchanger.BimPlus.DataAccess.Models;
using Location = ModelExchanger.AnalysisDataModel.Enums.Location;
using CoordinateSystem = ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries;

public class BimPlusStructuralCurveActionGeometry : BimPlusObjectGeometryBase<BimPlusStructuralCurveAction>
{
    public BimPlusStructuralCurveActionGeometry(
        IDrawing<StructuralCurveActionDrawingParameters> structuralCurveActionDrawing,
        IBimPlusScaleManager scaleManager)
    {
        // Both dependencies are checked here, so the fields are set whenever GetGeometry runs.
        Guard.IsNotNull(scaleManager, nameof(scaleManager));
        Guard.IsNotNull(structuralCurveActionDrawing, nameof(structuralCurveActionDrawing));

        StructuralCurveActionDrawing = structuralCurveActionDrawing;
        ScaleManager = scaleManager;
    }

    protected readonly IBimPlusScaleManager ScaleManager;

    protected readonly IDrawing<StructuralCurveActionDrawingParameters> StructuralCurveActionDrawing;

    public override Polyeder GetGeometry(BimPlusStructuralCurveAction bimPlusObject)
    {
        Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));

        // Every load is drawn in green, and the empty result uses the same color.
        var color = (uint)Color.Green.ToArgb();

        var direction = bimPlusObject.Direction.ToAxis();

        var isLCS = bimPlusObject.CoordinateSystem == CoordinateSystem.Local;
        // A load only counts as on the edge when it uses global coordinates and a projected
        // location, so a local load is never on the edge.
        var isOnEdge = !isLCS && bimPlusObject.Location == Location.Projection;
        // Both the scale and the maximum scale are looked up by load-case name, so LoadCase must
        // be set before this runs.
        var scale = ScaleManager.Scale(bimPlusObject.LoadCase.Name, bimPlusObject.ScaleValue);
        var maxScale = ScaleManager.GetMaxValueForLoadCase(bimPlusObject.LoadCase.Name);
        var origin = bimPlusObject.Origin.ToGeometryOrigin();

        // The adjustment is computed before the curve, so a local load with an unhandled force
        // action throws here first.
        var adjustment = GetCoordinateSystemAdjustment(bimPlusObject);

        var curve = GetCurve(bimPlusObject);
        // A null curve means the beam, rib or internal edge has several segments, and the load is
        // then left undrawn.
        if (curve is null)
        {
            return new Polyeder(color);
        }

        // Values are read with .Value, so the start and end pair that matches CoordinateDefinition
        // must be set; the other pair is ignored.
        var isRelative = bimPlusObject.CoordinateDefinition == CoordinateDefinition.Relative;
        if (isRelative)
        {
            curve = curve.GetRelativePart(
                bimPlusObject.StartPointRelative.Value,
                bimPlusObject.EndPointRelative.Value,
                bimPlusObject.Origin.ToGeometryOrigin());
        }
        else
        {
            curve = curve.GetAbsolutePart(
                bimPlusObject.StartPointAbsolute.Value,
                bimPlusObject.EndPointAbsolute.Value,
                bimPlusObject.Origin.ToGeometryOrigin());
        }

        var parameters = new StructuralCurveActionDrawingParameters(
            curve,
            color,
            scale,
            direction,
            origin,
            bimPlusObject.Value1,
            bimPlusObject.Value2,
            isLCS,
            isOnEdge,
            maxScale,
            adjustment);

        return StructuralCurveActionDrawing.Draw(parameters);
    }

    /// <summary>
    /// Returns null for global coordinates, so the drawing gets no adjustment. For local
    /// coordinates, the source of the adjustment is chosen by what the load is attached to.
    /// </summary>
    private CoordinateSystemAdjustment? GetCoordinateSystemAdjustment(BimPlusStructuralCurveAction bimPlusObject)
    {
        if (bimPlusObject.CoordinateSystem != CoordinateSystem.Local)
        {
            return null;
        }

        switch (bimPlusObject.ForceAction)
        {
            case BimPlusCurveForceAction.OnBeam:
                return bimPlusObject.ReferenceMember.LCSAdjustment.ToCoordinateSystemAdjustment();

            case BimPlusCurveForceAction.OnEdge:
                return bimPlusObject.ToCoordinateSystemAdjustment();

            case BimPlusCurveForceAction.OnRib:
                // The plain 2D member is tried first and the varying member second; if neither is
                // present, the result is null.
                return bimPlusObject.ReferenceMemberRib?.Member2D?.ToCoordinateSystemAdjustment() ??
                       bimPlusObject.ReferenceMemberRib?.Member2DVarying?.ToCoordinateSystemAdjustment();

            case BimPlusCurveForceAction.OnSubregionEdge:
                return bimPlusObject.Member2DRegion?.Member2D?.ToCoordinateSystemAdjustment() ??
                       bimPlusObject.Member2DRegion?.Member2DVarying?.ToCoordinateSystemAdjustment();

            case BimPlusCurveForceAction.OnOpeningEdge:
                return bimPlusObject.Member2DOpening?.Member2D?.ToCoordinateSystemAdjustment() ??
                       bimPlusObject.Member2DOpening?.Member2DVarying?.ToCoordinateSystemAdjustment();

            case BimPlusCurveForceAction.OnInternalEdge:
                return bimPlusObject.InternalEdge.ToCoordinateSystemAdjustment();

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Maps the force action to the curve of the carrier. It returns null instead of a curve when a
    /// beam or rib has more than one curve.
    /// </summary>
    private Curve GetCurve(BimPlusStructuralCurveAction bimPlusObject)
    {
        var forceAction = bimPlusObject.ForceAction;
        switch (forceAction)
        {
            case BimPlusCurveForceAction.OnBeam:
                // Only single-curve members are drawn. For example, a beam with Curves.Count of 2
                // returns null, while a beam with a count of 1 returns Curves[0].
                return bimPlusObject.ReferenceMember.Curves.Count > 1
                    ? null
                    : bimPlusObject.ReferenceMember?.Curves[0].ToGeometryCurve();

            case BimPlusCurveForceAction.OnEdge:
            case BimPlusCurveForceAction.OnInternalEdge:
                return GetCurveForOnEdge(bimPlusObject);

            case BimPlusCurveForceAction.OnRib:
                return bimPlusObject.ReferenceMemberRib.Curves.Count > 1
                    ? null
                    : bimPlusObject.ReferenceMemberRib?.Curves[0].ToGeometryCurve();

            case BimPlusCurveForceAction.OnSubregionEdge:
                // Edge is one-based, so a missing value or zero is rejected. For example, Edge 3
                // reads Edges[2].
                if (bimPlusObject.Edge == null || bimPlusObject.Edge <= 0)
                {
                    throw new Exception("Edge not set correctly on StructuralCurveAction");
                }

                var memberEdges = bimPlusObject.Member2DRegion.Edges;
                return memberEdges[(int)bimPlusObject.Edge - 1].ToGeometryCurve();

            case BimPlusCurveForceAction.OnOpeningEdge:
                if (bimPlusObject.Edge == null || bimPlusObject.Edge <= 0)
                {
                    throw new Exception("Edge not set correctly on StructuralCurveAction");
                }

                var openingEdges = bimPlusObject.Member2DOpening.Edges;
                return openingEdges[(int)bimPlusObject.Edge - 1].ToGeometryCurve();

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Resolves plain and internal edges. The internal edge is used only when no Edge number is
    /// given; otherwise Edge indexes the edges of Member2D, or of Member2DVarying when Member2D is
    /// absent.
    /// </summary>
    private Curve GetCurveForOnEdge(BimPlusStructuralCurveAction bimPlusObject)
    {
        BimPlusCurve<BimPlusStructuralPointConnection> edge;
        // A set Edge number takes priority over an InternalEdge, even when both are present.
        if (bimPlusObject.Edge == null && bimPlusObject.InternalEdge != null)
        {
            // An internal edge made of several segments returns null, which GetGeometry turns into
            // an empty polyhedron.
            if (bimPlusObject.InternalEdge.Segments.Count > 1)
            {
                return null;
            }

            edge = bimPlusObject.InternalEdge.Segments.First();
        }
        else if (bimPlusObject.Edge == null || bimPlusObject.Edge <= 0)
        {
            throw new Exception("Edge not set correctly on StructuralCurveAction");
        }
        else
        {
            // Converts the one-based Edge number to a list index. For example, Edge 1 selects
            // Edges[0].
            var edgeIndex = (int)bimPlusObject.Edge - 1;
            if (bimPlusObject.Member2D != null)
            {
                edge = bimPlusObject.Member2D.Edges[edgeIndex];
            }
            else if (bimPlusObject.Member2DVarying != null)
            {
                edge = bimPlusObject.Member2DVarying.Edges[edgeIndex];
            }
            else
            {
                // Reached only when an Edge number is given but the load has no 2D member of
                // either kind to index into.
                throw new Exception("2D Member or 2D Member Varying not set correctly on StructuralCurveAction");
            }
        }

        return edge.ToGeometryCurve();
    }
}
