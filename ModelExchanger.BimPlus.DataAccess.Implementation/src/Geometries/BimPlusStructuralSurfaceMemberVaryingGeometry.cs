/*
 * Builds the solid for a varying-thickness structural surface member. It turns the member's edges,
 * and the edges of each opening child, into loops and converts the millimetre values to Length. It
 * fills in a default colour, passes everything to the injected surface drawing and returns the
 * Polyeder that the drawing produces.
 */
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using UnitsNet;
using static GarveNor.CodeContracts.Guard;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public sealed class BimPlusStructuralSurfaceMemberVaryingGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceMemberVarying>
    {
        private readonly IDrawing<StructuralSurfaceMemberVaryingDrawingParameters> surfaceDrawing;

        public BimPlusStructuralSurfaceMemberVaryingGeometry(IDrawing<StructuralSurfaceMemberVaryingDrawingParameters> surfaceDrawing)
        {
            this.surfaceDrawing = surfaceDrawing.IsNotNull(nameof(surfaceDrawing));
        }

        /// <inheritdoc />
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceMemberVarying bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            bimPlusObject.Edges.IsNotNull(nameof(bimPlusObject.Edges));

            // Edges are converted in their stored order, and the Loop is built from that sequence.
            var edges = bimPlusObject.Edges.Select(x => x.ToGeometryCurve()).ToArray();
            var edgeCurve = new Loop(edges);

            // Eccentricity and thicknesses are stored as plain millimetre numbers; for example 200
            // becomes a Length of 200 mm.
            var eccentricityZ = Length.FromMillimeters(bimPlusObject.AnalysisEccentricityZ);
            var distribution = bimPlusObject.Distribution.ToGeometrySurfaceDistributionVarying();
            var thickness1 = Length.FromMillimeters(bimPlusObject.Thickness1);
            // Thickness2 and Thickness3 are optional and stay null, not zero, when absent.
            var thickness2 = bimPlusObject.Thickness2.HasValue
                ? Length.FromMillimeters(bimPlusObject.Thickness2.Value)
                : (Length?) null;
            var thickness3 = bimPlusObject.Thickness3.HasValue
                ? Length.FromMillimeters(bimPlusObject.Thickness3.Value)
                : (Length?) null;
            // A member without a colour gets LightYellow's ARGB int reinterpreted as uint, so its
            // alpha of 255 lands in the top byte.
            var color = bimPlusObject.Color ?? (uint) System.Drawing.Color.LightYellow.ToArgb();
            var alignment = bimPlusObject.Alignment.ToGeometrySurfaceAlignment();

            // Each opening child becomes its own loop, in the order ChildrenOfType yields them;
            // with no openings the list stays empty.
            var openings = bimPlusObject.ChildrenOfType<BimPlusStructuralSurfaceMemberOpening>();
            var openingLoops = new List<Loop>();
            foreach (var bimPlusStructuralSurfaceMemberOpening in openings)
            {
                var openingEdges = bimPlusStructuralSurfaceMemberOpening.Edges
                    .Select(x => x.ToGeometryCurve())
                    .ToArray();
                var openingEdgeCurve = new Loop(openingEdges);
                openingLoops.Add(openingEdgeCurve);
            }

            // The drawing receives a read-only view of the opening loops.
            var point = surfaceDrawing.Draw(new StructuralSurfaceMemberVaryingDrawingParameters(
                edgeCurve,
                eccentricityZ,
                distribution,
                thickness1,
                thickness2,
                thickness3,
                alignment,
                color,
                openingLoops.AsReadOnly()));
            return point;
        }
    }
}
