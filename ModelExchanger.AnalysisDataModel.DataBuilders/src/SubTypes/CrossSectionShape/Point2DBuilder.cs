/*
 * Builds 2D points for cross-section shapes from two lengths. The lengths keep their default
 * Length values until WithCoordinates sets them or WithRandomCoordinates draws them.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes.CrossSectionShape
{
    public sealed class Point2DBuilder : BuilderBase<Point2D, Point2DBuilder>
    {
        /// <summary>
        /// Each builder owns one Random, so repeated WithRandomCoordinates calls draw successive
        /// values from it.
        /// </summary>
        private readonly Random random = new Random();

        private Length coordinateX;
        private Length coordinateY;

        /// <summary>
        /// CreateModel passes no name to Point2D, and the prefix is null.
        /// </summary>
        protected override string NamePrefix => null;

        protected override Point2D CreateModel()
        {
            return new Point2D(
                coordinateX,
                coordinateY);
        }

        public Point2DBuilder WithRandomCoordinates()
        {
            // NextDouble returns values in [0, 1), so each random coordinate is at least 0 and
            // under 1 meter.
            coordinateX = Length.FromMeters(random.NextDouble());
            coordinateY = Length.FromMeters(random.NextDouble());
            return this;
        }

        public Point2DBuilder WithCoordinates(Length valueCoordinateX,Length valueCoordinateY)
        {
            coordinateX = valueCoordinateX;
            coordinateY= valueCoordinateY;
            return this;
        }
    }
}
