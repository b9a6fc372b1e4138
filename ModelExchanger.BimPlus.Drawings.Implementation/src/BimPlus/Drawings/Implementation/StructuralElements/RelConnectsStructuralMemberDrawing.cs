/*
 * Draws hinge symbols near the start and the end of a connected member's curve, one set for each
 * local axis. Draw stores a new polyeder in the result field, finds two coordinate systems just
 * inside the curve ends, and calls DrawHingePositions once per axis. DrawHingeDir and
 * DrawHingeLine add their geometry to that shared field, so they only work after Draw has set it.
 * Each Draw call replaces result, so one instance builds one drawing at a time.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using UnitsNet;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public sealed class RelConnectsStructuralMemberDrawing : IDrawing<RelConnectsStructuralMemberDrawingParameters>
    {
        private readonly IGlobalDrawingParameters globalDrawingParameters;

        public RelConnectsStructuralMemberDrawing(IGlobalDrawingParameters globalDrawingParameters)
        {
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            this.globalDrawingParameters = globalDrawingParameters;
        }

        /// <summary>
        /// Holds the polyeder of the current Draw call for the helper methods; it is replaced at
        /// the start of each Draw.
        /// </summary>
        private Polyeder result;


        public Polyeder Draw(RelConnectsStructuralMemberDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));
            result = new Polyeder(parameters.Color);
            // Offset of the hinge from each curve end: 0.05 m + 0.06 m / 2 = 0.08 m with the
            // default sizes.
            var parameterOfStartHinge = globalDrawingParameters.HingeSize + globalDrawingParameters.NodeCubeSize / 2;
            // Converts the offset into a relative curve position. For a 4 m curve, 0.08 / 4 =
            // 0.02, so the hinges sit at 0.02 and 0.98. On curves shorter than 0.16 m the value
            // passes 0.5 and the start hinge lies beyond the end hinge.
            var pos = parameterOfStartHinge.Meters / parameters.Curve.Length();
            var csBegin = parameters.Curve.GetCoordinateSystemOnRelativePosition(pos);
            var csEnd = parameters.Curve.GetCoordinateSystemOnRelativePosition(1 - pos);
            // SetAxisAsZ turns each frame so that the given axis becomes Z, because DrawHingeDir
            // always draws around and along local Z. The third call keeps the original frames, so
            // Z needs no change there.
            DrawHingePositions(parameters.RenderAtStart, parameters.RenderAtEnd, parameters.TranslationX, parameters.RotationX,
                csBegin.SetAxisAsZ(Axis.X), csEnd.SetAxisAsZ(Axis.X));
            DrawHingePositions(parameters.RenderAtStart, parameters.RenderAtEnd, parameters.TranslationY, parameters.RotationY,
                csBegin.SetAxisAsZ(Axis.Y), csEnd.SetAxisAsZ(Axis.Y));
            DrawHingePositions(parameters.RenderAtStart, parameters.RenderAtEnd, parameters.TranslationZ, parameters.RotationZ,
                csBegin, csEnd);
            return result;
        }

        private void DrawHingePositions(bool renderOnStart, bool renderOnEnd, ConstraintType translation, ConstraintType rotation,
            CoordinateSystem csBegin, CoordinateSystem csEnd)
        {
            if (renderOnStart)
            {
                DrawHingeDir(translation, rotation, csBegin);
            }

            if (renderOnEnd)
            {
                DrawHingeDir(translation, rotation, csEnd);
            }
        }


        private void DrawHingeDir(ConstraintType translation, ConstraintType rotation, CoordinateSystem cs)
        {
            if (rotation != ConstraintType.Constrained)
            {
                // Free rotation draws the circle with innerRadius 0. Every other non-constrained
                // value draws it with 0.2.
                var inner = rotation == ConstraintType.Free ? 0 : 0.2;
                result.AddThreeDCircle(cs, globalDrawingParameters.HingeSize, globalDrawingParameters.LineThickness,
                    innerRadius: inner);
            }

            // Offset of the translation symbols from the axis: 0.05 m / 5 = 0.01 m.
            var d = globalDrawingParameters.HingeSize / 5;
            switch (translation)
            {
                case ConstraintType.Free:
                    // Free translation is shown as two parallel lines, one at +d and one at −d in
                    // local Y.
                    DrawHingeLine(globalDrawingParameters.HingeSize, d, cs);
                    DrawHingeLine(globalDrawingParameters.HingeSize, -d, cs);
                    break;
                case ConstraintType.Partial:
                    result.AddThreeDZigZag(cs, globalDrawingParameters.HingeSize, d, globalDrawingParameters.LineThickness);
                    break;
                case ConstraintType.Constrained:
                // Constrained translation, and any value not listed, adds no translation symbol.
                default:
                    break;
            }
        }

        private void DrawHingeLine(Length length, Length d, CoordinateSystem cs)
        {
            // The line runs along local Z from −length to +length at height d. With HingeSize 0.05
            // m it is 0.1 m long.
            var beginVector = new Vector(Length.Zero, d, -length);
            var endVector = new Vector(Length.Zero, d, length);
            var begin = cs.Transform(beginVector);
            var end = cs.Transform(endVector);
            result.AddThreeDRectangle(new Line(begin, end), this.globalDrawingParameters.LineThickness,
                this.globalDrawingParameters.LineThickness);
        }
    }
}
