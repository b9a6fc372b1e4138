// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A closed, planar outline made of curves joined end to start.
    /// </summary>
    public sealed class Loop
    {
        public Loop(IEnumerable<Curve> curves)
        {
            Curves = curves.ToArray();
        }

        public IReadOnlyList<Curve> Curves { get; }

        /// <summary>
        /// The corner points of the outline, arcs split into short straight pieces, each point once
        /// (the closing point is not repeated).
        /// </summary>
        public IReadOnlyList<Point> Points
        {
            get
            {
                var points = new List<Point>();
                foreach (var curve in Curves)
                {
                    var positions = curve.GetPositionsByApproximation(PositionControl.Exact).ToArray();
                    for (var i = 0; i < positions.Length - 1; i++)
                    {
                        points.Add(curve.GetPointOnPosition(positions[i]));
                    }
                }

                return points;
            }
        }

        /// <summary>
        /// The enclosed area: straight pieces by the shoelace formula, arcs by their exact
        /// circular segments.
        /// </summary>
        public UnitsNet.Area Area() => UnitsNet.Area.FromSquareMeters(VectorArea().Magnitude);

        /// <summary>
        /// Whether both outlines run the same way round (their area normals point to the same side).
        /// </summary>
        public bool HasSameOrientation(Loop other) => (VectorArea() | other.VectorArea()) > 0;

        /// <summary>
        /// Half the closed integral of p × dp: normal to the plane, as long as the area, pointing to
        /// the side from which the outline runs anticlockwise. Gaps between curves are closed with
        /// straight pieces.
        /// </summary>
        private Vector VectorArea()
        {
            var sum = new Vector(0d, 0d, 0d);
            for (var i = 0; i < Curves.Count; i++)
            {
                var curve = Curves[i];
                var next = Curves[(i + 1) % Curves.Count];
                sum = Vector.Add(sum, curve.VectorArea());
                sum = Vector.Add(sum, ((Vector)curve.End * (Vector)next.Begin) * 0.5);
            }

            return sum;
        }
    }
}
