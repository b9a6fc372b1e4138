// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Geometry.Core;
using Infrastructure.Geometry.Curves;
using UnitsNet;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A coloured polyhedron: a vertex list and faces that refer to the vertices by index, with
    /// builders for the solids the drawings are made of.
    /// </summary>
    public sealed class Polyeder
    {
        // Pieces a whole circle is drawn with.
        private const int CircleSegments = 36;

        // Pieces of a cylinder's cross-section.
        private const int CylinderSegments = 16;

        // Teeth of a zigzag.
        private const int ZigZagSteps = 8;

        private readonly List<Point> vertices = new List<Point>();
        private readonly List<Face> faces = new List<Face>();

        public Polyeder(uint color)
        {
            Color = color;
        }

        public Polyeder(uint color, IEnumerable<Point> vertices, IEnumerable<Face> faces)
            : this(color)
        {
            this.vertices.AddRange(vertices);
            this.faces.AddRange(faces);
        }

        /// <summary>
        /// The colour as an ARGB value.
        /// </summary>
        public uint Color { get; }

        public IReadOnlyList<Point> Vertices => vertices;

        public IReadOnlyList<Face> Faces => faces;

        public int VerticesCount => vertices.Count;

        public int FacesCount => faces.Count;

        /// <summary>
        /// A copy of <paramref name="polyeder"/> moved by <paramref name="offset"/>.
        /// </summary>
        public static Polyeder AddOffSet(Polyeder polyeder, Vector offset)
        {
            return new Polyeder(
                polyeder.Color,
                polyeder.vertices.Select(vertex => vertex + offset),
                polyeder.faces.Select(face => Renumber(face, 0)));
        }

        /// <summary>
        /// Adds a vertex given in metres and returns its index.
        /// </summary>
        public int AddVertex(double x, double y, double z) => AddVertex(new Point(x, y, z));

        /// <summary>
        /// Adds a vertex and returns its index.
        /// </summary>
        public int AddVertex(Length x, Length y, Length z) => AddVertex(new Point(x, y, z));

        /// <summary>
        /// Adds the vertices in order and returns their indexes.
        /// </summary>
        public int[] AddVertex(Point[] points) => points.Select(AddVertex).ToArray();

        /// <summary>
        /// Adds a face with one loop of vertex indexes and returns its index.
        /// </summary>
        public int AddFace(IEnumerable<int> vertexIndexes) => AddFace(new Face(vertexIndexes));

        /// <summary>
        /// Adds a face and returns its index.
        /// </summary>
        public int AddFace(Face face)
        {
            faces.Add(face);
            return faces.Count - 1;
        }

        /// <summary>
        /// Appends the vertices and faces of <paramref name="other"/>.
        /// </summary>
        public void Merge(Polyeder other)
        {
            var first = vertices.Count;
            vertices.AddRange(other.vertices);
            faces.AddRange(other.faces.Select(face => Renumber(face, first)));
        }

        /// <summary>
        /// Adds a bar with a <paramref name="width"/> by <paramref name="height"/> cross-section
        /// along each straight piece of <paramref name="line"/>; width runs along the local y axis,
        /// height along z.
        /// </summary>
        public void AddThreeDRectangle(Line line, Length width, Length height, CoordinateSystemAdjustment adjustment = null)
        {
            var positions = line.GetPositionsByApproximation(Enums.PositionControl.Exact).ToArray();
            for (var i = 0; i < positions.Length - 1; i++)
            {
                var begin = line.GetPointOnPosition(positions[i]);
                var end = line.GetPointOnPosition(positions[i + 1]);
                if ((end - begin).Magnitude < Tolerance.Length)
                {
                    continue;
                }

                var frame = new CoordinateSystem(begin).ChangeOrientation(end - begin, adjustment);
                var halfWidth = frame.Y * (width.Meters / 2d);
                var halfHeight = frame.Z * (height.Meters / 2d);
                var corners = new[]
                {
                    Vector.Add(halfWidth * -1d, halfHeight * -1d),
                    Vector.Add(halfWidth, halfHeight * -1d),
                    Vector.Add(halfWidth, halfHeight),
                    Vector.Add(halfWidth * -1d, halfHeight)
                };
                var first = AddVertex(corners.Select(corner => begin + corner).ToArray());
                var second = AddVertex(corners.Select(corner => end + corner).ToArray());
                AddFace(first.Reverse());
                AddFace(second);
                AddSides(first, second);
            }
        }

        /// <summary>
        /// Adds bars from each point to the next, and from the last back to the first when
        /// <paramref name="closed"/> is set.
        /// </summary>
        public void AddThreeDRectangles(Point[] points, Length width, Length height, bool closed = false)
        {
            for (var i = 0; i < points.Length - 1; i++)
            {
                AddThreeDRectangle(new Line(points[i], points[i + 1]), width, height);
            }

            if (closed && points.Length > 2)
            {
                AddThreeDRectangle(new Line(points[points.Length - 1], points[0]), width, height);
            }
        }

        /// <summary>
        /// Adds a flat rectangle in the XY plane of <paramref name="coordinateSystem"/>, centred on
        /// its origin, reaching <paramref name="halfHeight"/> along y and
        /// <paramref name="halfWidth"/> along x each way. Returns its four vertex indexes
        /// (anticlockwise about z) and its face index.
        /// </summary>
        public (int[] VertexIndexes, int FaceIndex) AddOneDRectangle(CoordinateSystem coordinateSystem, Length halfHeight, Length halfWidth)
        {
            var x = halfWidth.Meters;
            var y = halfHeight.Meters;
            var corners = new[]
            {
                coordinateSystem.Transform(new Vector(-x, -y, 0d)),
                coordinateSystem.Transform(new Vector(x, -y, 0d)),
                coordinateSystem.Transform(new Vector(x, y, 0d)),
                coordinateSystem.Transform(new Vector(-x, y, 0d))
            };
            var indexes = AddVertex(corners);
            return (indexes, AddFace(indexes));
        }

        /// <summary>
        /// Adds the side faces between two rings of vertices of equal size: the first half of
        /// <paramref name="vertexIndexes"/> is one ring, the second half the other, corner matching
        /// corner.
        /// </summary>
        public void AddThreeDRectangleFaces(int[] vertexIndexes)
        {
            if (vertexIndexes.Length < 6 || vertexIndexes.Length % 2 != 0)
            {
                throw new ArgumentException("Two rings of at least three vertices each are needed.", nameof(vertexIndexes));
            }

            var half = vertexIndexes.Length / 2;
            AddSides(vertexIndexes.Take(half).ToArray(), vertexIndexes.Skip(half).ToArray());
        }

        /// <summary>
        /// Adds a pyramid whose square base, <paramref name="width"/> wide, lies in the XY plane of
        /// <paramref name="baseCoordinateSystem"/> centred on its origin, with its apex at
        /// <paramref name="apex"/>.
        /// </summary>
        public void AddThreeDPyramid(CoordinateSystem baseCoordinateSystem, Point apex, Length width)
        {
            var half = width.Meters / 2d;
            var baseIndexes = AddVertex(new[]
            {
                baseCoordinateSystem.Transform(new Vector(-half, -half, 0d)),
                baseCoordinateSystem.Transform(new Vector(half, -half, 0d)),
                baseCoordinateSystem.Transform(new Vector(half, half, 0d)),
                baseCoordinateSystem.Transform(new Vector(-half, half, 0d))
            });
            var apexIndex = AddVertex(apex);

            // Faces are wound so that their normals point outwards, whichever side the apex is on.
            if (((apex - baseCoordinateSystem.Origin) | baseCoordinateSystem.Z) < 0d)
            {
                baseIndexes = baseIndexes.Reverse().ToArray();
            }

            AddFace(baseIndexes.Reverse());
            for (var i = 0; i < baseIndexes.Length; i++)
            {
                AddFace(new[] { baseIndexes[i], baseIndexes[(i + 1) % baseIndexes.Length], apexIndex });
            }
        }

        /// <summary>
        /// Adds a tube of square cross-section (<paramref name="thickness"/> wide) along a circle in
        /// the XY plane of <paramref name="coordinateSystem"/> about its origin, and returns the
        /// points on the tube's centre line. The radius is <paramref name="radius"/> times
        /// <paramref name="scale"/> (its size; the sign is not used). The circle starts
        /// <paramref name="shiftPercentage"/> percent of a turn round and covers
        /// <paramref name="coveragePercentage"/> percent of a turn: clockwise from angle 0, or
        /// anticlockwise from half a turn. An <paramref name="innerRadius"/> above zero adds a
        /// second ring at that fraction of the radius.
        /// </summary>
        public IReadOnlyList<Point> AddThreeDCircle(CoordinateSystem coordinateSystem, Length radius, Length thickness,
            double scale = 1d, double shiftPercentage = 0d, double coveragePercentage = 100d, double innerRadius = 0d, bool clockwise = true)
        {
            var size = Math.Abs(radius.Meters * scale);
            var shift = shiftPercentage / 100d * 2d * Math.PI;
            var sweep = coveragePercentage / 100d * 2d * Math.PI;
            var start = clockwise ? -shift : Math.PI + shift;
            var direction = clockwise ? -1d : 1d;
            var pieces = Math.Max(2, (int)Math.Ceiling(CircleSegments * coveragePercentage / 100d));

            Point[] Ring(double ringRadius) => Enumerable.Range(0, pieces + 1)
                .Select(k => start + direction * sweep * k / pieces)
                .Select(angle => coordinateSystem.Transform(new Vector(ringRadius * Math.Cos(angle), ringRadius * Math.Sin(angle), 0d)))
                .ToArray();

            var points = Ring(size);
            AddThreeDRectangles(points, thickness, thickness);
            if (innerRadius > 0d)
            {
                AddThreeDRectangles(Ring(size * innerRadius), thickness, thickness);
            }

            return points;
        }

        /// <summary>
        /// Adds the outline of a square in the XY plane of <paramref name="coordinateSystem"/>,
        /// reaching <paramref name="halfSize"/> from its origin along x and y, drawn with bars
        /// <paramref name="thickness"/> wide.
        /// </summary>
        public void AddThreeDSquare(CoordinateSystem coordinateSystem, Length halfSize, Length thickness)
        {
            var half = halfSize.Meters;
            AddThreeDRectangles(new[]
            {
                coordinateSystem.Transform(new Vector(-half, -half, 0d)),
                coordinateSystem.Transform(new Vector(half, -half, 0d)),
                coordinateSystem.Transform(new Vector(half, half, 0d)),
                coordinateSystem.Transform(new Vector(-half, half, 0d))
            }, thickness, thickness, true);
        }

        /// <summary>
        /// Adds a cube with edges <paramref name="size"/> long along the axes of
        /// <paramref name="coordinateSystem"/>, centred on its origin.
        /// </summary>
        public void AddThreeDCube(CoordinateSystem coordinateSystem, Length size)
        {
            var half = size.Meters / 2d;
            var bottom = AddVertex(new[]
            {
                coordinateSystem.Transform(new Vector(-half, -half, -half)),
                coordinateSystem.Transform(new Vector(half, -half, -half)),
                coordinateSystem.Transform(new Vector(half, half, -half)),
                coordinateSystem.Transform(new Vector(-half, half, -half))
            });
            var top = AddVertex(new[]
            {
                coordinateSystem.Transform(new Vector(-half, -half, half)),
                coordinateSystem.Transform(new Vector(half, -half, half)),
                coordinateSystem.Transform(new Vector(half, half, half)),
                coordinateSystem.Transform(new Vector(-half, half, half))
            });
            AddFace(bottom.Reverse());
            AddFace(top);
            AddSides(bottom, top);
        }

        /// <summary>
        /// Adds a cylinder between two circles of <paramref name="radius"/>, one in the XY plane of
        /// each frame about its origin.
        /// </summary>
        public void AddThreeDCylinder(CoordinateSystem begin, CoordinateSystem end, Length radius)
        {
            int[] Ring(CoordinateSystem frame) => AddVertex(Enumerable.Range(0, CylinderSegments)
                .Select(k => 2d * Math.PI * k / CylinderSegments)
                .Select(angle => frame.Transform(new Vector(radius.Meters * Math.Cos(angle), radius.Meters * Math.Sin(angle), 0d)))
                .ToArray());

            var first = Ring(begin);
            var second = Ring(end);
            AddFace(first.Reverse());
            AddFace(second);
            AddSides(first, second);
        }

        /// <summary>
        /// Adds a zigzag along the z axis of <paramref name="coordinateSystem"/> from
        /// -<paramref name="halfLength"/> to +<paramref name="halfLength"/>, swinging
        /// <paramref name="amplitude"/> either way along y, drawn with bars
        /// <paramref name="thickness"/> wide.
        /// </summary>
        public void AddThreeDZigZag(CoordinateSystem coordinateSystem, Length halfLength, Length amplitude, Length thickness)
        {
            var points = Enumerable.Range(0, ZigZagSteps + 1)
                .Select(k =>
                {
                    var y = k == 0 || k == ZigZagSteps ? 0d : (k % 2 == 1 ? amplitude.Meters : -amplitude.Meters);
                    var z = -halfLength.Meters + 2d * halfLength.Meters * k / ZigZagSteps;
                    return coordinateSystem.Transform(new Vector(0d, y, z));
                })
                .ToArray();
            AddThreeDRectangles(points, thickness, thickness);
        }

        private int AddVertex(Point point)
        {
            vertices.Add(point);
            return vertices.Count - 1;
        }

        // Quads joining corner i of one ring to corner i of the other.
        private void AddSides(int[] first, int[] second)
        {
            for (var i = 0; i < first.Length; i++)
            {
                var next = (i + 1) % first.Length;
                AddFace(new[] { first[i], first[next], second[next], second[i] });
            }
        }

        private static Face Renumber(Face face, int offset)
        {
            var result = new Face(face.Loops[0].Select(index => index + offset));
            foreach (var loop in face.Loops.Skip(1))
            {
                result.AddLoop(loop.Select(index => index + offset));
            }

            return result;
        }
    }
}
