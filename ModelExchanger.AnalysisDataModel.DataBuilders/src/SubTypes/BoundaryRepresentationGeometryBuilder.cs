/*
 * Builds a BoundaryRepresentationGeometry from an array of vertices and faces whose integers index
 * into that array. By default it is a square tube: a 4 m outer box (vertices 0–7) with a 2×2 m
 * square hole (vertices 8–15) running through it along Z. The builder can also shift the vertices
 * by an origin, take caller-supplied vertices and faces, or switch to a plain cube.
 */
using System.Linq;

using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public sealed class BoundaryRepresentationGeometryBuilder : BuilderBase<BoundaryRepresentationGeometry, BoundaryRepresentationGeometryBuilder>
    {
        private Coordinate origin;

        /// <summary>
        /// Vertices 0–3 lie at y=0 and 4–7 at y=4 (outer box). Vertices 8–11 lie at z=0 and 12–15
        /// at z=4, spanning 1 to 3 in X and Y (the hole).
        /// </summary>
        private Coordinate[] vertices = {
            CoordinateBuilder.Setup().WithXYZ(0, 0, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(4, 0, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(4, 0, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(0, 0, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(0, 4, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(4, 4, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(4, 4, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(0, 4, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(1, 1, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(3, 1, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(3, 3, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(1, 3, 0).Build(),
            CoordinateBuilder.Setup().WithXYZ(1, 1, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(3, 1, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(3, 3, 4).Build(),
            CoordinateBuilder.Setup().WithXYZ(1, 3, 4).Build()
        };

        /// <summary>
        /// The first four faces are the outer walls and the last four are the walls of the hole.
        /// The two faces with two index lists are the bottom and top, whose second loop is the
        /// inner square, so the hole stays open.
        /// </summary>
        private Face[] faces =
        {
            new Face(new[] { 0, 1, 2, 3 }),
            new Face(new[] { 1, 5, 6, 2 }),
            new Face(new[] { 5, 4, 7, 6 }),
            new Face(new[] { 4, 0, 3, 7 }),
            new Face(new[] { new[] { 4, 5, 1, 0 }, new[] { 11, 8, 9, 10 } }),
            new Face(new[] { new[] { 3, 2, 6, 7 }, new[] { 12, 15, 14, 13 } }),
            new Face(new[] { 8, 9, 13, 12 }),
            new Face(new[] { 9, 10, 14, 13 }),
            new Face(new[] { 10, 11, 15, 14 }),
            new Face(new[] { 11, 8, 12, 15 })
        };

        protected override string NamePrefix => "";

        /// <summary>
        /// Vertices 0–3 form the square at z=0 and 4–7 sit directly above them at z=dParam. Values
        /// are in meters, since they go through the double overload of WithXYZ.
        /// </summary>
        private Coordinate[] CreateCoordinates(double dParam)
        {
            return new[]
            {
                CoordinateBuilder.Setup().WithXYZ(0, 0, 0).Build(),
                CoordinateBuilder.Setup().WithXYZ(dParam, 0, 0).Build(),
                CoordinateBuilder.Setup().WithXYZ(dParam, dParam, 0).Build(),
                CoordinateBuilder.Setup().WithXYZ(0, dParam, 0).Build(),
                CoordinateBuilder.Setup().WithXYZ(0, 0, dParam).Build(),
                CoordinateBuilder.Setup().WithXYZ(dParam, 0, dParam).Build(),
                CoordinateBuilder.Setup().WithXYZ(dParam, dParam, dParam).Build(),
                CoordinateBuilder.Setup().WithXYZ(0, dParam, dParam).Build(),
            };
        }

        protected override BoundaryRepresentationGeometry CreateModel()
        {
            // Each vertex is rebuilt with its name kept and origin added. For example, origin
            // (10,0,0) moves vertex (4,0,0) to (14,0,0).
            if (origin != null)
            {
                vertices = vertices.Select(x => CoordinateBuilder.Setup()
                    .WithName(x.Name)
                    .WithXYZ(x.X + origin.X, x.Y + origin.Y, x.Z + origin.Z)
                    .Build()).ToArray();
            }
            return new BoundaryRepresentationGeometry(vertices, faces);
        }

        public BoundaryRepresentationGeometryBuilder WithOrigin(Coordinate origin)
        {
            this.origin = origin;
            return this;
        }

        /// <summary>
        /// Faces index by position into this array, so new vertices need faces whose indices fit
        /// them. The default faces use indices up to 15.
        /// </summary>
        public BoundaryRepresentationGeometryBuilder WithVertices(params Coordinate[] vertices)
        {
            this.vertices = vertices;
            return this;
        }

        public BoundaryRepresentationGeometryBuilder WithFaces(params Face[] faces)
        {
            this.faces = faces;
            return this;
        }

        /// <summary>
        /// Replaces both arrays with a cube of edge dParam: four side quads, then bottom, then top.
        /// For dParam 2 the far corner is (2,2,2) m. Whichever of this, WithVertices or WithFaces
        /// is called last wins for the array it sets.
        /// </summary>
        public BoundaryRepresentationGeometryBuilder AsSolidCubeWithDimension(double dParam)
        {
            vertices = CreateCoordinates(dParam);
            faces = new[]
            {
                new Face(new[] { 0, 1, 5, 4 }),
                new Face(new[] { 1, 2, 6, 5, }),
                new Face(new[] { 2, 3, 7, 6 }),
                new Face(new[] { 3, 0, 4, 7 }),
                new Face(new[] { 0, 1, 2, 3 }),
                new Face(new[] { 4, 5, 6, 7 })
            };
            return this;
        }
    }
}
