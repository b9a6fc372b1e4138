// Stand-in for LibTessDotNet's Tess (package not served here): triangulates contours in the XY plane under
// the even-odd rule by ear clipping, each hole bridged into the contour around it. Contours must not cross.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibTessDotNet
{
    public sealed class Tess
    {
        private readonly List<ContourVertex[]> contours = new List<ContourVertex[]>();
        private double lengthTolerance;
        private double areaTolerance;

        /// <summary>
        /// All contour vertices in the order they were added; Elements index into this array.
        /// </summary>
        public ContourVertex[] Vertices { get; private set; } = new ContourVertex[0];

        /// <summary>
        /// Three vertex indexes per triangle, each triangle wound like the contour that bounds its region.
        /// </summary>
        public int[] Elements { get; private set; } = new int[0];

        /// <summary>
        /// Number of triangles in Elements.
        /// </summary>
        public int ElementCount { get; private set; }

        public void AddContour(ContourVertex[] vertices)
        {
            if (vertices == null)
            {
                throw new ArgumentNullException(nameof(vertices));
            }

            contours.Add((ContourVertex[]) vertices.Clone());
        }

        public void Tessellate(WindingRule windingRule, ElementType elementType, int polySize)
        {
            if (polySize != 3)
            {
                throw new NotSupportedException("Only triangles are produced, polySize must be 3.");
            }

            Vertices = contours.SelectMany(contour => contour).ToArray();
            SetTolerances();

            var rings = BuildRings();
            // Even-odd: a contour inside an odd number of others bounds a hole, otherwise a filled region.
            var depths = rings.Select(ring => rings.Count(other => other != ring && Contains(other, ring))).ToArray();

            var triangles = new List<int>();
            for (int i = 0; i < rings.Count; i++)
            {
                if (depths[i] % 2 != 0)
                {
                    continue;
                }

                var holes = new List<List<int>>();
                for (int j = 0; j < rings.Count; j++)
                {
                    if (depths[j] == depths[i] + 1 && Contains(rings[i], rings[j]))
                    {
                        holes.Add(rings[j]);
                    }
                }

                TriangulateRegion(rings[i], holes, triangles);
            }

            Elements = triangles.ToArray();
            ElementCount = triangles.Count / 3;
        }

        private void SetTolerances()
        {
            double size = 0;
            if (Vertices.Length > 0)
            {
                size = Math.Max(
                    Vertices.Max(vertex => (double) vertex.Position.X) - Vertices.Min(vertex => (double) vertex.Position.X),
                    Vertices.Max(vertex => (double) vertex.Position.Y) - Vertices.Min(vertex => (double) vertex.Position.Y));
            }

            lengthTolerance = size * 1e-7;
            areaTolerance = size * size * 1e-12;
        }

        /// <summary>
        /// One index list per contour, without repeated points and without contours that enclose no area.
        /// </summary>
        private List<List<int>> BuildRings()
        {
            var rings = new List<List<int>>();
            int offset = 0;
            foreach (var contour in contours)
            {
                var ring = new List<int>();
                for (int i = 0; i < contour.Length; i++)
                {
                    if (ring.Count == 0 || !Same(ring[ring.Count - 1], offset + i))
                    {
                        ring.Add(offset + i);
                    }
                }

                while (ring.Count > 1 && Same(ring[0], ring[ring.Count - 1]))
                {
                    ring.RemoveAt(ring.Count - 1);
                }

                if (ring.Count >= 3 && Math.Abs(SignedArea(ring)) > areaTolerance)
                {
                    rings.Add(ring);
                }

                offset += contour.Length;
            }

            return rings;
        }

        private void TriangulateRegion(List<int> outer, List<List<int>> holes, List<int> triangles)
        {
            // Worked counter-clockwise with clockwise holes; a clockwise outer contour gets its triangles turned back.
            bool clockwise = SignedArea(outer) < 0;
            var polygon = new List<int>(outer);
            if (clockwise)
            {
                polygon.Reverse();
            }

            // Rightmost holes first, so a later hole can bridge onto one already joined.
            foreach (var hole in holes.OrderByDescending(ring => ring.Max(index => X(index))))
            {
                var ring = new List<int>(hole);
                if (SignedArea(ring) > 0)
                {
                    ring.Reverse();
                }

                Bridge(polygon, ring);
            }

            int first = triangles.Count;
            ClipEars(polygon, triangles);

            if (clockwise)
            {
                for (int i = first; i < triangles.Count; i += 3)
                {
                    (triangles[i + 1], triangles[i + 2]) = (triangles[i + 2], triangles[i + 1]);
                }
            }
        }

        /// <summary>
        /// Joins the hole into the polygon by a two-way cut from the hole's rightmost vertex to a polygon
        /// vertex it can see, found by casting a ray towards +X.
        /// </summary>
        private void Bridge(List<int> polygon, List<int> hole)
        {
            int m = 0;
            for (int i = 1; i < hole.Count; i++)
            {
                if (X(hole[i]) > X(hole[m]))
                {
                    m = i;
                }
            }

            double mx = X(hole[m]);
            double my = Y(hole[m]);

            // Counter-clockwise, the boundary right of an inner point runs upwards.
            int edge = -1;
            double hitX = double.MaxValue;
            for (int k = 0; k < polygon.Count; k++)
            {
                int a = polygon[k];
                int b = polygon[(k + 1) % polygon.Count];
                if (Y(a) <= my && my <= Y(b) && Y(a) < Y(b))
                {
                    double x = X(a) + (my - Y(a)) * (X(b) - X(a)) / (Y(b) - Y(a));
                    if (x >= mx - lengthTolerance && x < hitX)
                    {
                        hitX = x;
                        edge = k;
                    }
                }
            }

            if (edge < 0)
            {
                // The hole is not inside the polygon; the even-odd nesting never asks for that.
                return;
            }

            int next = (edge + 1) % polygon.Count;
            int target = X(polygon[edge]) > X(polygon[next]) ? edge : next;
            bool hitsVertex = Math.Abs(hitX - X(polygon[target])) <= lengthTolerance && Math.Abs(my - Y(polygon[target])) <= lengthTolerance;
            if (!hitsVertex)
            {
                // A vertex inside the triangle hole vertex, hit point, edge end hides the edge end; the one
                // closest in angle to the ray is visible.
                double hx = hitX;
                double tx = X(polygon[target]);
                double ty = Y(polygon[target]);
                double bestTan = Tan(tx - mx, ty - my);
                double bestX = tx;
                for (int k = 0; k < polygon.Count; k++)
                {
                    double px = X(polygon[k]);
                    double py = Y(polygon[k]);
                    if (k == target || px - mx <= lengthTolerance || !InTriangle(mx, my, hx, my, tx, ty, px, py) || !LocallyInside(polygon, k, mx, my))
                    {
                        continue;
                    }

                    double tan = Tan(px - mx, py - my);
                    if (tan < bestTan || (tan == bestTan && px < bestX))
                    {
                        bestTan = tan;
                        bestX = px;
                        target = k;
                    }
                }
            }

            // A point the polygon passes twice (an earlier cut) is joined where the hole lies in its corner.
            if (!LocallyInside(polygon, target, mx, my))
            {
                for (int k = 0; k < polygon.Count; k++)
                {
                    if (Same(polygon[k], polygon[target]) && LocallyInside(polygon, k, mx, my))
                    {
                        target = k;
                        break;
                    }
                }
            }

            var joined = new List<int>(polygon.Count + hole.Count + 2);
            joined.AddRange(polygon.Take(target + 1));
            for (int i = 0; i <= hole.Count; i++)
            {
                joined.Add(hole[(m + i) % hole.Count]);
            }

            joined.Add(polygon[target]);
            joined.AddRange(polygon.Skip(target + 1));
            polygon.Clear();
            polygon.AddRange(joined);
        }

        private void ClipEars(List<int> polygon, List<int> triangles)
        {
            var ring = new List<int>(polygon);
            int start = 0;
            while (ring.Count >= 3)
            {
                int count = ring.Count;
                bool removed = false;
                // The second pass takes any convex corner, so input the first pass cannot cut still ends.
                for (int pass = 0; pass < 2 && !removed; pass++)
                {
                    for (int step = 0; step < count && !removed; step++)
                    {
                        int current = (start + step) % count;
                        int previous = (current + count - 1) % count;
                        int next = (current + 1) % count;
                        double cross = Cross(ring[previous], ring[current], ring[next]);
                        if (Math.Abs(cross) <= areaTolerance)
                        {
                            // A flat corner, a repeated point or the tip of a closed cut encloses nothing.
                            ring.RemoveAt(current);
                            start = current;
                            removed = true;
                        }
                        else if (cross > 0 && (pass == 1 || IsEar(ring, previous, current, next)))
                        {
                            triangles.Add(ring[previous]);
                            triangles.Add(ring[current]);
                            triangles.Add(ring[next]);
                            ring.RemoveAt(current);
                            start = current;
                            removed = true;
                        }
                    }
                }

                if (!removed)
                {
                    return;
                }
            }
        }

        private bool IsEar(List<int> ring, int previous, int current, int next)
        {
            int a = ring[previous];
            int b = ring[current];
            int c = ring[next];
            for (int k = 0; k < ring.Count; k++)
            {
                int p = ring[k];
                if (k == previous || k == current || k == next || Same(p, a) || Same(p, b) || Same(p, c))
                {
                    continue;
                }

                if (InTriangle(X(a), Y(a), X(b), Y(b), X(c), Y(c), X(p), Y(p)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Whether the point lies in the interior corner of the counter-clockwise polygon at position k.
        /// </summary>
        private bool LocallyInside(List<int> polygon, int k, double px, double py)
        {
            int previous = polygon[(k + polygon.Count - 1) % polygon.Count];
            int vertex = polygon[k];
            int next = polygon[(k + 1) % polygon.Count];
            double leftOfIncoming = Cross(X(previous), Y(previous), X(vertex), Y(vertex), px, py);
            double leftOfOutgoing = Cross(X(vertex), Y(vertex), X(next), Y(next), px, py);
            return Cross(previous, vertex, next) >= 0
                ? leftOfIncoming >= 0 && leftOfOutgoing >= 0
                : leftOfIncoming >= 0 || leftOfOutgoing >= 0;
        }

        /// <summary>
        /// Whether ring inner lies inside ring outer, judged at a point of inner not on outer's boundary.
        /// </summary>
        private bool Contains(List<int> outer, List<int> inner)
        {
            foreach (int index in inner)
            {
                if (!OnBoundary(outer, X(index), Y(index)))
                {
                    return PointInRing(outer, X(index), Y(index));
                }
            }

            for (int i = 0; i < inner.Count; i++)
            {
                int next = inner[(i + 1) % inner.Count];
                double x = (X(inner[i]) + X(next)) / 2;
                double y = (Y(inner[i]) + Y(next)) / 2;
                if (!OnBoundary(outer, x, y))
                {
                    return PointInRing(outer, x, y);
                }
            }

            return false;
        }

        private static bool PointInRingCrossing(double ax, double ay, double bx, double by, double px, double py)
        {
            return (ay > py) != (by > py) && px < ax + (py - ay) * (bx - ax) / (by - ay);
        }

        private bool PointInRing(List<int> ring, double px, double py)
        {
            bool inside = false;
            for (int i = 0; i < ring.Count; i++)
            {
                int a = ring[i];
                int b = ring[(i + 1) % ring.Count];
                if (PointInRingCrossing(X(a), Y(a), X(b), Y(b), px, py))
                {
                    inside = !inside;
                }
            }

            return inside;
        }

        private bool OnBoundary(List<int> ring, double px, double py)
        {
            for (int i = 0; i < ring.Count; i++)
            {
                int a = ring[i];
                int b = ring[(i + 1) % ring.Count];
                double dx = X(b) - X(a);
                double dy = Y(b) - Y(a);
                double lengthSquared = dx * dx + dy * dy;
                double t = lengthSquared > 0 ? ((px - X(a)) * dx + (py - Y(a)) * dy) / lengthSquared : 0;
                t = Math.Max(0, Math.Min(1, t));
                double ex = X(a) + t * dx - px;
                double ey = Y(a) + t * dy - py;
                if (Math.Sqrt(ex * ex + ey * ey) <= lengthTolerance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Inside or on the edges of the triangle, whichever way it is wound.
        /// </summary>
        private bool InTriangle(double ax, double ay, double bx, double by, double cx, double cy, double px, double py)
        {
            double sign = Cross(ax, ay, bx, by, cx, cy) < 0 ? -1 : 1;
            return sign * Cross(ax, ay, bx, by, px, py) >= -areaTolerance
                   && sign * Cross(bx, by, cx, cy, px, py) >= -areaTolerance
                   && sign * Cross(cx, cy, ax, ay, px, py) >= -areaTolerance;
        }

        private double SignedArea(List<int> ring)
        {
            double area = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                int a = ring[i];
                int b = ring[(i + 1) % ring.Count];
                area += X(a) * Y(b) - X(b) * Y(a);
            }

            return area / 2;
        }

        private static double Tan(double dx, double dy)
        {
            return dx > 0 ? Math.Abs(dy) / dx : double.MaxValue;
        }

        private double Cross(int a, int b, int c)
        {
            return Cross(X(a), Y(a), X(b), Y(b), X(c), Y(c));
        }

        private static double Cross(double ax, double ay, double bx, double by, double cx, double cy)
        {
            return (bx - ax) * (cy - ay) - (by - ay) * (cx - ax);
        }

        private bool Same(int a, int b)
        {
            return Math.Abs(X(a) - X(b)) <= lengthTolerance && Math.Abs(Y(a) - Y(b)) <= lengthTolerance;
        }

        private double X(int index)
        {
            return Vertices[index].Position.X;
        }

        private double Y(int index)
        {
            return Vertices[index].Position.Y;
        }
    }
}
