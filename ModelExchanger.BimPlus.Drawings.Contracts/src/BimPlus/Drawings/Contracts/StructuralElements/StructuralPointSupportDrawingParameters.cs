/*
 * Describes a point support to draw: its origin Point, colour, a hinge flag and a ConstraintType
 * for each translation and rotation, with no argument checked.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralPointSupportDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Constraint arguments alternate translation and rotation per axis, X then Y then Z,
        /// matching the property order below; all six share one type, so a swapped pair still
        /// compiles.
        /// </summary>
        public StructuralPointSupportDrawingParameters(Point origin, UInt32 color, Boolean isHinge,
            ConstraintType translationX, ConstraintType rotationX, ConstraintType translationY, ConstraintType rotationY, ConstraintType translationZ, ConstraintType rotationZ)
        {
            Origin = origin;
            Color = color;
            IsHinge = isHinge;
            TranslationX = translationX;
            RotationX = rotationX;
            TranslationY = translationY;
            RotationY = rotationY;
            TranslationZ = translationZ;
            RotationZ = rotationZ;
        }

        public Point Origin { get; }

        public Boolean IsHinge { get; }

        public UInt32 Color { get; }

        public ConstraintType TranslationX { get; }
        public ConstraintType RotationX { get; }
        public ConstraintType TranslationY { get; }
        public ConstraintType RotationY { get; }
        public ConstraintType TranslationZ { get; }
        public ConstraintType RotationZ { get; }
    }
}
