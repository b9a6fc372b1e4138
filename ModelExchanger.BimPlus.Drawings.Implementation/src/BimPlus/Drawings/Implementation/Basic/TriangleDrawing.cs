/*
 * Adds a triangle outline to the polyeder from the parameters and returns that same polyeder. The
 * apex is at the coordinate system's origin, and the other two corners lie below it in the local
 * XZ plane.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using GarveNor.CodeContracts;
using UnitsNet;
using Polyline = Infrastructure.Geometry.Curves.Polyline;
using Vector = Infrastructure.Geometry.Vector;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    /// <summary>Represents a drawing of a triangle.</summary>
    public sealed class TriangleDrawing : IDrawing<TriangleDrawingParameters>
    {
        /// <inheritdoc/>
        public Polyeder Draw(TriangleDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));

            var polyeder = parameters.Polyeder;

            const double smallHeight = 0.866;
            // With Height 1 m, the corners are at local (±0.5, 0, −0.866) m, so the base is 1 m
            // long and each slanted side is about 1 m.
            var rightVector = new Vector(parameters.Height / 2, Length.Zero, -parameters.Height * smallHeight);
            var leftVector = new Vector(-parameters.Height / 2, Length.Zero, -parameters.Height * smallHeight);

            var right = parameters.CoordinateSystem.Transform(rightVector);
            var left = parameters.CoordinateSystem.Transform(leftVector);

            // The corners are passed in order: apex, right, left. Thickness gives both
            // cross-section dimensions of the edge bars.
            polyeder.AddThreeDRectangles(new[]
            {
                parameters.CoordinateSystem.Origin,
                right,
                left
            }, parameters.Thickness, parameters.Thickness, true);

            return polyeder;
        }
    }
}
