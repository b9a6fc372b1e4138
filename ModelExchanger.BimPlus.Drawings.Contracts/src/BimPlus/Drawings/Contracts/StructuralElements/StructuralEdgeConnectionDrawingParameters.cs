/*
 * Carries an edge Curve, a colour, six ConstraintType values and a local coordinate-system
 * adjustment for drawing an edge connection.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralEdgeConnectionDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Constraints arrive interleaved per axis, translation then rotation for X, Y and Z,
        /// unlike StructuralCurveConnectionDrawingParameters; since all six share one type, a wrong
        /// order compiles and lands on the wrong degree of freedom.
        /// </summary>
        public StructuralEdgeConnectionDrawingParameters(Curve edge, UInt32 color, ConstraintType translationX, ConstraintType rotationX,
            ConstraintType translationY, ConstraintType rotationY, ConstraintType translationZ, ConstraintType rotationZ, CoordinateSystemAdjustment lcsAdjustment)
        {
            // Only edge is guarded; lcsAdjustment and the constraints are stored unchecked.
            Guard.IsNotNull(edge, nameof(edge));

            Edge = edge;
            Color = color;
            TranslationX = translationX;
            RotationX = rotationX;
            TranslationY = translationY;
            RotationY = rotationY;
            TranslationZ = translationZ;
            RotationZ = rotationZ;
            LCSAdjustment = lcsAdjustment;
        }

        public Curve Edge { get; }

        public UInt32 Color { get; }

        public ConstraintType TranslationX { get; }

        public ConstraintType RotationX { get; }

        public ConstraintType TranslationY { get; }

        public ConstraintType RotationY { get; }

        public ConstraintType TranslationZ { get; }

        public ConstraintType RotationZ { get; }

        public CoordinateSystemAdjustment LCSAdjustment { get; }
    }
}
