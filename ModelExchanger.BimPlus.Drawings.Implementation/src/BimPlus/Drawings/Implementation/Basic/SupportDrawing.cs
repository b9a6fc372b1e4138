/*
 * Adds a 3D support symbol to the polyeder carried by the parameters and returns that same
 * polyeder, which is modified rather than copied. A support fixed in all three translations and
 * free in all three rotations becomes a single pyramid. Any other mix is drawn one direction at a
 * time by DrawSuppDir. The X, Y and Z directions use, in turn, the origin system after one
 * SwapXYZ, after two SwapXYZ calls, and unchanged. All sizes come from the global drawing
 * parameters injected in the constructor.
 */
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using UnitsNet;
using CoordinateSystem = Infrastructure.Geometry.CoordinateSystem;
using Point = Infrastructure.Geometry.Point;
using GarveNor.CodeContracts;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using Vector = Infrastructure.Geometry.Vector;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    /// <summary>Represents a drawing of a support.</summary>
    public sealed class SupportDrawing : IDrawing<SupportDrawingParameters>
    {
        /// <summary>
        /// Supplies SupportBase (stem length and pyramid offset), SupportSize (symbol size) and
        /// LineThickness for every drawing.
        /// </summary>
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        public SupportDrawing(IGlobalDrawingParameters globalDrawingParameters)
        {
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _globalDrawingParameters = globalDrawingParameters;
        }

        /// <inheritdoc/>
        public Polyeder Draw(SupportDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));

            if (parameters.TranslationX == ConstraintType.Fixed
                && parameters.TranslationY == ConstraintType.Fixed
                && parameters.TranslationZ == ConstraintType.Fixed
                && parameters.RotationX == ConstraintType.Free
                && parameters.RotationY == ConstraintType.Free
                && parameters.RotationZ == ConstraintType.Free)
            {
                // Offsets the pyramid's system by SupportBase in the vector's Z component, so the
                // pyramid spans from that shifted system to the unshifted origin point.
                var transform = new Vector(Length.Zero, Length.Zero, _globalDrawingParameters.SupportBase);
                var newOrigin = parameters.Origin.ChangeOrigin(parameters.Origin.Origin + transform);

                parameters.Polyeder.AddThreeDPyramid(newOrigin, parameters.Origin.Origin,
                    _globalDrawingParameters.SupportSize);
            }
            else
            {
                // Each direction is drawn along the local Z axis of its own system, so swapped
                // systems let one routine serve X and Y as well as Z.
                var yzCoordinateSystem = parameters.Origin.SwapXYZ();
                DrawSuppDir(parameters.Polyeder, parameters.TranslationX, parameters.RotationX, yzCoordinateSystem);

                var xzCoordinateSystem = yzCoordinateSystem.SwapXYZ();
                DrawSuppDir(parameters.Polyeder, parameters.TranslationY, parameters.RotationY, xzCoordinateSystem);

                DrawSuppDir(parameters.Polyeder, parameters.TranslationZ, parameters.RotationZ, parameters.Origin);
            }

            return parameters.Polyeder;
        }

        /// <summary>
        /// Draws the stem and symbols for one direction along the local Z axis of lcs, adding them
        /// to the given polyeder.
        /// </summary>
        private void DrawSuppDir(Polyeder polyeder, ConstraintType translation,
            ConstraintType rotation, CoordinateSystem lcs)
        {
            // A direction free in both translation and rotation adds nothing, not even the stem.
            if (translation == ConstraintType.Free && rotation == ConstraintType.Free)
                return;

            // Half the line thickness serves as both cross-section dimensions of every bar and
            // circle.
            var thinkness = _globalDrawingParameters.LineThickness / 2;

            // The stem runs from the lcs origin to a point SupportBase metres along its local Z
            // axis.
            var end = lcs.Transform(new Vector(0, 0, _globalDrawingParameters.SupportBase.Meters));
            var support = new Line(lcs.Origin, end);
            polyeder.AddThreeDRectangle(support, thinkness, thinkness, null);

            // The symbols sit at the far end of the stem and keep the axes of lcs.
            var supportCoordinates = lcs.ChangeOrigin(end);

            // For example, a SupportSize of 0.4 m gives a radius of 0.2 m for the circle, the
            // square and the cross.
            var radius = _globalDrawingParameters.SupportSize / 2;
            // Free adds no circle. Elastic passes 0.2 where Fixed and any other value pass 0, with
            // all other arguments the same.
            switch (translation)
            {
                case ConstraintType.Free:
                    break;
                case ConstraintType.Elastic:
                    polyeder.AddThreeDCircle(supportCoordinates, radius, thinkness, 1, 0, 100, 0.2, true);
                    break;
                default:
                    polyeder.AddThreeDCircle(supportCoordinates, radius, thinkness, 1, 0, 100, 0, true);
                    break;
            }

            if (rotation != ConstraintType.Free)
            {
                polyeder.AddThreeDSquare(supportCoordinates, radius, thinkness);
                // Elastic rotation also adds a cross of two bars through the centre, along local Y
                // and local X, each 2 × radius long.
                if (rotation == ConstraintType.Elastic)
                {
                    var leftVector = new Vector(Length.Zero, radius, Length.Zero);
                    var rightVector = new Vector(Length.Zero, -radius, Length.Zero);
                    var left = supportCoordinates.Transform(leftVector);
                    var right = supportCoordinates.Transform(rightVector);
                    var line = new Line(left, right);
                    polyeder.AddThreeDRectangle(line, thinkness, thinkness, null);

                    var topVector = new Vector(radius, Length.Zero, Length.Zero);
                    var bottomVector = new Vector(-radius, Length.Zero, Length.Zero);
                    var top = supportCoordinates.Transform(topVector);
                    var bottom = supportCoordinates.Transform(bottomVector);
                    line = new Line(top, bottom);
                    polyeder.AddThreeDRectangle(line, thinkness, thinkness, null);
                }
            }
        }
    }
}
