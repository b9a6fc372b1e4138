/*
 * Holds what is needed to draw a connection between structural members along a Curve: a colour,
 * one ConstraintType for each of three translations and three rotations, and flags choosing
 * rendering at the curve's start, end or both.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class RelConnectsStructuralMemberDrawingParameters : IDrawingParameters
    {
        public RelConnectsStructuralMemberDrawingParameters(UInt32 color, Curve curve, ConstraintType translationX, ConstraintType translationY, ConstraintType translationZ, ConstraintType rotationX, ConstraintType rotationY, ConstraintType rotationZ, Boolean renderAtStart, Boolean renderAtEnd)
        {
            // Only curve is guarded; the six constraints arrive as translations X, Y, Z then
            // rotations X, Y, Z, and they and both flags are stored as passed.
            Guard.IsNotNull(curve, nameof(curve));

            Color = color;
            Curve = curve;
            TranslationX = translationX;
            TranslationY = translationY;
            TranslationZ = translationZ;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            RenderAtStart = renderAtStart;
            RenderAtEnd = renderAtEnd;
        }

        public UInt32 Color { get; }

        public Curve Curve { get; }

        public ConstraintType TranslationX { get; }

        public ConstraintType TranslationY { get; }

        public ConstraintType TranslationZ { get; }

        public ConstraintType RotationX { get; }

        public ConstraintType RotationY { get; }

        public ConstraintType RotationZ { get; }

        public Boolean RenderAtStart { get; }

        public Boolean RenderAtEnd { get; }
    }
}
