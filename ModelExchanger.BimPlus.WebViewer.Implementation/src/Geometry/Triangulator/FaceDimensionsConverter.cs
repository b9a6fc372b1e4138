/*
 * Maps face points between 3D and a local 2D frame in the face plane, and back again. The frame's
 * origin is the first point and its X axis points toward the second point. Its Z axis is the
 * normal formed with whichever later point lies farthest from that line, and Y is Z × X. The 2D
 * result keeps only the first two local coordinates.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Euclidean;
using System.Linq;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class FaceDimensionsConverter : IFaceThreeDToTwoDConverter, IFaceTwoDToThreeDConverter
    {
        public IReadOnlyList<Vertex2D> TransformPointsToTwoD(IReadOnlyList<Point> vertices)
        {
            Guard.IsNotNull(vertices, nameof(vertices));
            // Three points are the minimum to span a plane; the frame needs a first, a second and
            // at least one further point.
            Guard.HasAtLeastNElements(vertices, 3, nameof(vertices));

            IReadOnlyList<Vector3D> vectors = vertices
                .Select(point => new Vector3D(point.X.Meters, point.Y.Meters, point.Z.Meters))
                .ToArray();

            (Vector3D vectorA, Matrix<double> matrix) = CalculateMatrix(vectors);

            // Subtracting the origin and multiplying by the row-axis matrix expresses each point
            // in the local frame. The third component, distance from the plane, is discarded.
            return vectors
                .Select(point => matrix * (point - vectorA).ToVector())
                .Select((vector, index) => new Vertex2D(vector[0], vector[1]))
                .ToArray();
        }

        /// <summary>
        /// Rebuilds the frame from originalPoints, so callers must pass the same points used for
        /// the forward transform. Otherwise the 2D coordinates are placed in a different plane.
        /// </summary>
        public IReadOnlyList<Point> TransformToThreeD(IReadOnlyList<Vertex2D> vertices, IReadOnlyList<Point> originalPoints)
        {
            IReadOnlyList<Vector3D> vectors = originalPoints
                .Select(point => new Vector3D(point.X.Meters, point.Y.Meters, point.Z.Meters))
                .ToArray();
            (Vector3D vectorA, Matrix<double> matrix) = CalculateMatrix(vectors);
            Matrix<double> invertedMatrix = matrix.Inverse();

            return vertices
                .Select(vertex => new Vector3D(vertex.CoordinateX, vertex.CoordinateY, 0))
                  .Select(newPoint => invertedMatrix.Multiply(newPoint.ToVector()) + vectorA.ToVector())
                  .Select(vector => new Point(vector[0], vector[1], vector[2]))
                  .ToArray();
        }

        /// <summary>
        /// Example: A=(0,0,0), B=(2,0,0), C=(0,3,0) give X=(2,0,0), Z=(0,0,6) and Y=(0,12,0).
        /// Normalised, this is the identity matrix, so C maps to (0,3).
        /// </summary>
        private (Vector3D vectorA, Matrix<double> matrix) CalculateMatrix(IReadOnlyList<Vector3D> vectors)
        {
            Vector3D vectorA = vectors[0];
            Vector3D vectorB = vectors[1];
            Vector3D vectorX = vectorB - vectorA;
            Matrix<double> matrix = BuildMatrix(vectors, vectorX, vectorA);

            return (vectorA, matrix);
        }

        private Matrix<double> BuildMatrix(IReadOnlyList<Vector3D> vectors, Vector3D vectorX, Vector3D vectorA)
        {
            var vectorZ = FindMaxZ(vectorX, vectorA, vectors.Skip(2).ToArray());
            Vector3D vectorY = vectorZ.CrossProduct(vectorX);

            var normalX = vectorX.Normalize();
            var normalY = vectorY.Normalize();
            var normalZ = vectorZ.Normalize();

            // The rows are unit axes built from cross products, so each row is perpendicular to
            // the others and the inverse undoes the projection.
            Matrix<double> result = Matrix<double>.Build.DenseOfRowVectors(normalX.ToVector(), normalY.ToVector(), normalZ.ToVector());
            return result;
        }

        /// <summary>
        /// Keeping the largest cross product picks the point farthest from line AB, which favours a
        /// well-conditioned normal over one from a nearly collinear point.
        /// </summary>
        private Vector3D FindMaxZ(Vector3D vectorX, Vector3D vectorA, IReadOnlyList<Vector3D> vectors)
        {
            var maxZ = vectorX.CrossProduct(vectors[0] - vectorA);

            for (int i = 1; i < vectors.Count; i++)
            {
                var current = vectorX.CrossProduct(vectors[i] - vectorA);
                if (current.Length > maxZ.Length)
                {
                    maxZ = current;
                }
            }

            return maxZ;
        }

    }
}
