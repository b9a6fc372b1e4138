/*
 * Holds a boundary geometry as a list of vertex coordinates and a list of faces, each passed
 * through Guard.IsNotNull at construction. Equality compares both lists in order, and the hash
 * uses only the two list counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class BoundaryRepresentationGeometry : IEquatable<BoundaryRepresentationGeometry>
    {
        private BoundaryRepresentationGeometry()
        {
        }

        public BoundaryRepresentationGeometry(IReadOnlyList<Coordinate> vertices, IReadOnlyList<Face> faces)
        {
            Vertices = Guard.IsNotNull(vertices, nameof(vertices));
            Faces = Guard.IsNotNull(faces, nameof(faces));
        }

        public IReadOnlyList<Coordinate> Vertices { get; set; }

        public IReadOnlyList<Face> Faces { get; set; }

        public bool Equals(BoundaryRepresentationGeometry other)
        {
            // A null argument returns false before either list is touched.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // SequenceEqual compares element by element in order, so the same vertices listed in
            // another order are unequal; Coordinate elements match within their 1e-05 tolerance.
            return Vertices.SequenceEqual(other.Vertices) && Faces.SequenceEqual(other.Faces);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as BoundaryRepresentationGeometry;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Only the counts are hashed: vertices compare with a tolerance, so their values cannot be hashed.
                return ((Vertices != null ? Vertices.Count : 0) * 397) ^
                       (Faces != null ? Faces.Count : 0);
            }
        }
    }
}
