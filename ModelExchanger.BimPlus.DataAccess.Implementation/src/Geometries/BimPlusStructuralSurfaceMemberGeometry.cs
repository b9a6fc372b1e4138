/*
 * Builds the drawable geometry of a structural surface member. Its edges become the outer loop,
 * and the edges of each child opening become an inner loop. Thickness, Z eccentricity, alignment,
 * colour and a beam flag complete the parameters passed to the injected drawing. Openings are
 * found among the member's children, so only openings already attached to it are included.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.Base;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using UnitsNet;
using QuantityValue = UnitsNet.QuantityValue;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralSurfaceMemberGeometry : BimPlusObjectGeometryBase<BimPlusStructuralSurfaceMember>
    {
        private readonly IDrawing<StructuralSurfaceMemberDrawingParameters> _surfaceDrawing;

        public BimPlusStructuralSurfaceMemberGeometry(IDrawing<StructuralSurfaceMemberDrawingParameters> surfaceDrawing)
        {
            Guard.IsNotNull(surfaceDrawing, "surfaceDrawing");
            _surfaceDrawing = surfaceDrawing;
        }

        /// <summary>
        /// retrieve the geometry of the bimPlusObject where the coordinate system is in GCS.
        /// </summary>
        /// <param name="bimPlusObject">parameters of the member to be exported.</param>
        /// <returns>geometry of the member</returns>
        public override Polyeder GetGeometry(BimPlusStructuralSurfaceMember bimPlusObject)
        {
            Guard.IsNotNull(bimPlusObject, "bimPlusObject");
            // Edges is checked up front because the outer loop cannot be built without it.
            Guard.IsNotNull(bimPlusObject.Edges, "Edges");

            var curves = bimPlusObject.Edges.Select(x => x.ToGeometryCurve()).ToArray();
            var loop = new Loop(curves);

            // Both raw values are read as millimetres, so a Thickness1 of 200 becomes a Length of
            // 0.2 m.
            var eccentricityZ = Length.FromMillimeters(bimPlusObject.AnalysisEccentricityZ);
            var thickness = Length.FromMillimeters(bimPlusObject.Thickness1);
            // A null colour falls back to opaque yellow, packed as an ARGB value.
            var color = bimPlusObject.Color ?? (uint)Color.Yellow.ToArgb();
            var alignment = bimPlusObject.Alignment.ToGeometrySurfaceAlignment();

            var structuralSurfaceMemberOpenings = bimPlusObject.ChildrenOfType<BimPlusStructuralSurfaceMemberOpening>();

            var openings = new List<Loop>();

            foreach (var opening in structuralSurfaceMemberOpenings)
            {
                var openingCurves = opening.Edges.Select(x => x.ToGeometryCurve()).ToArray();
                var openingLoop = new Loop(openingCurves);
                openings.Add(openingLoop);
            }

            // Type is a string compared by ordinal equality with the enum's name. "Beam" sets the
            // flag, but "beam" does not.
            var isBeam = bimPlusObject.Type == Member2DType.Beam.ToString();
            
            var drawingParameters = new StructuralSurfaceMemberDrawingParameters(loop, isBeam, eccentricityZ, thickness, alignment, color, openings);

            return _surfaceDrawing.Draw(drawingParameters);
        }
    }
}
