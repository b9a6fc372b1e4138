using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    /// <summary>
    /// The structural curve load base drawing.
    /// </summary>
    public abstract class StructuralCurveLoadBaseDrawing
    {
        /// <summary>
        /// The global drawing parameters.
        /// </summary>
        private readonly IGlobalDrawingParameters globalDrawingParameters;

        /// <summary>
        /// The drawing of arrows.
        /// </summary>
        private readonly IDrawing<ArrowDrawingParameters> arrowDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveLoadBaseDrawing"/> class.
        /// </summary>
        /// <param name="globalDrawingParameters">The global drawing parameters.</param>
        /// <param name="arrowDrawing">The arrow drawing.</param>
        protected StructuralCurveLoadBaseDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<ArrowDrawingParameters> arrowDrawing)
        {
            // The null checks return the checked value, so each dependency is validated as it is
            // stored.
            this.globalDrawingParameters = globalDrawingParameters.IsNotNull();
            this.arrowDrawing = arrowDrawing.IsNotNull();
        }

        /// <summary>
        /// The determine partition.
        /// </summary>
        /// <param name="value1">
        /// The value 1.
        /// </param>
        /// <param name="value2">
        /// The value 2.
        /// </param>
        /// <param name="origin">
        /// The origin.
        /// </param>
        /// <param name="numberOfPoints">
        /// The number of points.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        protected double DeterminePartition(double value1, double value2, Origin origin, int numberOfPoints)
        {
            // Gives the change in value per step between neighbouring arrows. numberOfPoints must
            // be at least 2. Example: 2 to 6 over 5 points from Begin gives 1, and from End gives
            // -1.
            if (origin != Origin.Begin)
            {
                return (value1 - value2) / (numberOfPoints - 1);
            }

            return (value2 - value1) / (numberOfPoints - 1);
        }

        /// <summary>
        /// The determine projection point.
        /// </summary>
        /// <param name="start">
        /// The start point.
        /// </param>
        /// <param name="p">
        /// The point.
        /// </param>
        /// <param name="direction">
        /// The direction.
        /// </param>
        /// <param name="isProjection">
        /// Is projection.
        /// </param>
        /// <returns>
        /// The <see cref="Point"/>.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Exception when axis is not X, Y or Z
        /// </exception>
        protected Point DetermineProjectionPoint(Point start, Point p, Axis direction, bool isProjection)
        {
            // Without projection the point is kept where it is.
            if (!isProjection)
            {
                return p;
            }

            // Replaces the coordinate along the load axis with the value of the start point, so
            // every arrow is placed in one plane through the curve start.
            switch (direction)
            {
                case Axis.X: return new Point(start.X, p.Y, p.Z);
                case Axis.Y: return new Point(p.X, start.Y, p.Z);
                case Axis.Z: return new Point(p.X, p.Y, start.Z);
                default:
                    throw new ArgumentException("Unsupported direction provided", nameof(direction));
            }
        }

        /// <summary>
        /// The draw arrows.
        /// </summary>
        /// <param name="parameters">
        /// The parameters.
        /// </param>
        /// <param name="curvedArrows">
        /// The curved arrows.
        /// </param>
        /// <returns>
        /// The <see cref="Polyeder"/>.
        /// </returns>
        /// <exception cref="InvalidOperationException">
        /// Exception when parameters are null
        /// </exception>
        protected Polyeder DrawArrows(StructuralCurveLoadDrawingParameters parameters, bool curvedArrows)
        {
            parameters.IsNotNull();

            var result = new Polyeder(parameters.Color);

            var value = parameters.Scale;

            // Arrow spacing grows with the scale. For example, a spread of 0.5 m at scale 2 gives
            // 1.0 m.
            var partition = globalDrawingParameters.ArrowSpread.Meters * value;

            var positions = parameters.Curve.GetPositions(partition, PositionControl.ControlOnPoints).ToArray();

            // A load with only one value has the same value everywhere. With two values, the value
            // is interpolated along the curve.
            var isLinear = !parameters.Value2.HasValue;

            if (isLinear && parameters.Value1 > 0)
            {
                value *= -1;
            }

            var value1 = parameters.Value1;
            var value2 = parameters.Value2 ?? 0;

            // Uses the sample count, so the first and last arrows carry the two end values.
            var localPartition = this.DeterminePartition(value1, value2, parameters.Origin, positions.Length);

            var sign = value;

            var points = new List<Point>();
            var bottomPoints = new List<Point>();
            var offsetUpVector = new Vector(UnitsNet.Length.Zero, UnitsNet.Length.Zero, globalDrawingParameters.ArrowHeight);

            for (int i = 0; i < positions.Length; i++)
            {
                bool isNegative = false;
                var relativePosition = positions[i];

                // For End origin the positions are walked backwards, so index i counts from the
                // end of the curve.
                if (parameters.Origin == Origin.End)
                {
                    relativePosition = positions[positions.Length - 1 - i];
                }

                var coordinateSystem = parameters.Curve.GetCoordinateSystemOnRelativePosition(relativePosition, parameters.CoordinateSystemAdjustment);

                // In global coordinates only the origin is kept, so the arrows use axis-aligned
                // frames.
                if (!parameters.IsLocalCoordinateSystem)
                {
                    var origin = this.DetermineProjectionPoint(
                        parameters.Curve.Begin,
                        coordinateSystem.Origin,
                        parameters.Direction,
                        parameters.IsProjection);
                    coordinateSystem = new CoordinateSystem(origin);
                }

                // always z towards bottom
                coordinateSystem = coordinateSystem.SetAxisAsZ(parameters.Direction);

                if (!isLinear)
                {
                    // Example: values 2 and 6 over 5 points give 2, 3, 4, 5, 6 from Begin. From
                    // End, i=0 gives 6 + 4 × (-1) = 2.
                    var calculatedValue = parameters.Origin == Origin.Begin
                        ? value1 + (i * localPartition)
                        : value2 + ((positions.Length - 1 - i) * localPartition);
                    // The arrow length is the value divided by the maximum of the load case, so
                    // the largest load draws at full height.
                    sign = Math.Abs(calculatedValue / parameters.LoadCaseMaxValue);
                    isNegative = calculatedValue < 0;
                    // Positive values get a negative sign, so their arrows point against the
                    // upward offset.
                    if (calculatedValue > 0)
                    {
                        sign *= -1;
                    }
                }
                else
                {
                    isNegative = value1 < 0;
                }

                // A zero value draws no arrow, but it still adds a rail point at the curve.
                if (Math.Abs(sign) != 0)
                {
                    this.arrowDrawing.Draw(new ArrowDrawingParameters(result, coordinateSystem, sign, curvedArrows, isNegative));
                }

                // Curved arrows get no rails.
                if (curvedArrows)
                {
                    continue;
                }

                // The top rail sits at arrow height times the sign above each point. The bottom
                // rail stays on the curve.
                points.Add(Math.Abs(sign) != 0 ? coordinateSystem.Transform(offsetUpVector*sign) : coordinateSystem.Origin);
                bottomPoints.Add(coordinateSystem.Origin);
            }

            if (!curvedArrows)
            {
                result.AddThreeDRectangles(
                    points.ToArray(),
                    globalDrawingParameters.ArrowTailThickness,
                    globalDrawingParameters.ArrowTailThickness);

                result.AddThreeDRectangles(
                    bottomPoints.ToArray(),
                    globalDrawingParameters.ArrowTailThickness,
                    globalDrawingParameters.ArrowTailThickness);
            }

            return result;
        }
    }
}
