/*
 * Carries a curve segment, a colour, one ConstraintType per translation and rotation axis, and a
 * coordinate-system adjustment for drawing a curve connection.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralCurveConnectionDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Constraints come as translations X, Y, Z then rotations X, Y, Z, unlike
        /// StructuralEdgeConnectionDrawingParameters, which alternates per axis; all share one
        /// type, so a mix-up compiles.
        /// </summary>
        public StructuralCurveConnectionDrawingParameters(Curve segment, UInt32 color, ConstraintType translationX, ConstraintType translationY, ConstraintType translationZ,
            ConstraintType rotationX, ConstraintType rotationY, ConstraintType rotationZ, CoordinateSystemAdjustment coordinateSystemAdjustment)
        {
            // Guard.IsNotNull returns segment, so check and assignment are one step; the other
            // arguments are not checked.
            Segment = Guard.IsNotNull(segment, nameof(segment));
            Color = color;
            TranslationX = translationX;
            TranslationY = translationY;
            TranslationZ = translationZ;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
        }

        public Curve Segment { get; }

        public UInt32 Color { get; }

        public ConstraintType TranslationX { get; }

        public ConstraintType RotationX { get; }

        public ConstraintType TranslationY { get; }

        public ConstraintType RotationY { get; }

        public ConstraintType TranslationZ { get; }

        public ConstraintType RotationZ { get; }

        /// <summary>
        /// Has a public setter and may be replaced after construction.
        /// </summary>
        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; set; }
    }
}
