/*
 * Adds arrow geometry to the polyeder carried in the parameters and returns that same polyeder, so
 * several arrows can build up in one shape. Draw chooses between a straight arrow and a curved
 * one. The straight arrow is a square shaft and a pyramid head along the local Z axis. The curved
 * arrow is an arc tube around the origin with a pyramid head at its end. Arrow width and height
 * are multiplied by parameters.Scale, while the tail thickness is used unscaled.
 */
using System;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    public sealed class ArrowDrawing : IDrawing<ArrowDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        /// <summary>
        /// Both percentages are passed to AddThreeDCircle and to AddPyramidForCurvedArrow, and they
        /// must match in both calls or the head angle no longer fits the drawn arc.
        /// </summary>
        private readonly double circumferenceCoveragePercentage = 75;
        private readonly double shiftPercentage = 15;

        public ArrowDrawing(IGlobalDrawingParameters globalDrawingParameters)
        {
            globalDrawingParameters.IsNotNull(nameof(globalDrawingParameters));
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(ArrowDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            if (parameters.IsCurvedAroundOrigin)
            {
                DrawCurvedArrow(parameters);
            }
            else
            {
                DrawStraightArrow(parameters);
            }

            return parameters.Polyeder;
        }

        private void DrawStraightArrow(ArrowDrawingParameters parameters)
        {
            // Arrow consists of a pyramid and a rectangle.
            // The pyramid point is placed on the origin of the given CS.

            var polyeder = parameters.Polyeder;
            var width = _globalDrawingParameters.ArrowWidth * parameters.Scale;
            var height = _globalDrawingParameters.ArrowHeight * parameters.Scale;
            var tailDiameter = _globalDrawingParameters.ArrowTailThickness;

            // Worked example: height 3 gives quarterHeight 1 and halfHeight 2, so the shaft runs
            // from z = 1 to z = 3, ending exactly at the full height.
            var quarterHeight = height / 3 * 1;
            var halfHeight = 2 * quarterHeight;

            var lineStart = parameters.CoordinateSystem.Transform(new Vector(Length.Zero, Length.Zero, quarterHeight));
            var lineEnd = parameters.CoordinateSystem.Transform(new Vector(Length.Zero, Length.Zero, halfHeight + quarterHeight));
            var shaftLine = new Line(new[] { lineStart, lineEnd });

            polyeder.AddThreeDRectangle(shaftLine, tailDiameter, tailDiameter, null);

            // The pyramid base sits at z = quarterHeight, where the shaft starts, and keeps the
            // given axes, so the head and the shaft meet without a gap.
            var pyramidOrigin = parameters.CoordinateSystem.Transform(new Vector(Length.Zero, Length.Zero, quarterHeight));
            var pyramidCs = new CoordinateSystem(pyramidOrigin, parameters.CoordinateSystem.X, parameters.CoordinateSystem.Y, parameters.CoordinateSystem.Z);

            polyeder.AddThreeDPyramid(pyramidCs, parameters.CoordinateSystem.Origin, width);
        }

        private void DrawCurvedArrow(ArrowDrawingParameters parameters)
        {
            var polyeder = parameters.Polyeder;

            // The circle radius is four node-cube sizes. The last two returned points are read
            // below, so the list must hold at least two points.
            var points = polyeder.AddThreeDCircle(
                parameters.CoordinateSystem,
                4.0 * _globalDrawingParameters.NodeCubeSize,
                _globalDrawingParameters.ArrowTailThickness,
                parameters.Scale,
                shiftPercentage,
                circumferenceCoveragePercentage,
                0,
                parameters.IsClockwiseAroundOrigin);

            AddPyramidForCurvedArrow(
                polyeder,
                parameters.CoordinateSystem,
                points[points.Count - 1],
                points[points.Count - 2],
                circumferenceCoveragePercentage,
                shiftPercentage,
                parameters.IsClockwiseAroundOrigin);
        }

        private void AddPyramidForCurvedArrow(Polyeder result, CoordinateSystem circleCoordinateSystem, Point lastPointOnCircumference, Point beforeLastPointOnCircumference, double circumferenceCoveragePercentage, double shiftPercentage, bool clockwise)
        {
            // Recovers the angle between the last two arc points from their chord with the law of
            // cosines: acos((2r² - d²) / 2r²). Example: r = 1 and d = 1 give acos(0.5) = π/3.
            var radius = (lastPointOnCircumference - circleCoordinateSystem.Origin).Magnitude;
            var twiceRadiusPowerTwo = 2 * Math.Pow(radius, 2);
            var distancePowerTwo = Math.Pow((lastPointOnCircumference - beforeLastPointOnCircumference).Magnitude, 2);
            var angleToDistance = Math.Acos((twiceRadiusPowerTwo - distancePowerTwo) / twiceRadiusPowerTwo);

            // Percentages become radians of a full turn: 75 gives 1.5π and 15 gives 0.3π.
            // Clockwise, totalAngle is 0.2π minus the step angle; counter-clockwise, it is 1.5π +
            // step + 0.3π + π.
            var circumferenceCoverage = 2.0 / 100.0 * circumferenceCoveragePercentage * Math.PI;
            double totalAngle = 0;
            var shift = 2.0 / 100.0 * shiftPercentage * Math.PI;
            if (clockwise)
            {
                totalAngle = 2.0 * Math.PI - circumferenceCoverage - angleToDistance - shift;
            }
            else
            {
                totalAngle = circumferenceCoverage + angleToDistance + shift + Math.PI;
            }

            // p is the point at totalAngle on a circle of the same radius in the circle's system.
            // The head runs from the last arc point toward p and is sized by their distance.
            var x = radius * Math.Cos(totalAngle);
            var y = radius * Math.Sin(totalAngle);
            var v = new Vector(x, y, 0);
            var p = circleCoordinateSystem.Transform(v);
            var v2 = p - lastPointOnCircumference;
            var cs = new CoordinateSystem(lastPointOnCircumference, v2).SwapXYZ();

            result.AddThreeDPyramid(cs, p, Length.FromMeters(v2.Magnitude));
        }
    }
}
