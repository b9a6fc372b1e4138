/*
 * Builds a named Coordinate whose X, Y and Z are either set by the caller or drawn at random.
 */
using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.Subtypes;

using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public class CoordinateBuilder : BuilderBase<Coordinate, CoordinateBuilder>
    {
        private Length? _x;
        private Length? _y;
        private Length? _z;

        protected override string NamePrefix => "C";

        /// <summary>
        /// Each unset axis gets its own random value in meters, so coordinates built without
        /// WithXYZ differ from each other.
        /// </summary>
        protected override Coordinate CreateModel()
        {
            return new Coordinate(
                Name,
                _x ?? Length.FromMeters(Random.Next(-1000, 1000) * Random.NextDouble()),
                _y ?? Length.FromMeters(Random.Next(-1000, 1000) * Random.NextDouble()),
                _z ?? Length.FromMeters(Random.Next(-1000, 1000) * Random.NextDouble()));
        }

        public CoordinateBuilder WithXYZ(Length x, Length y, Length z)
        {
            _x = x;
            _y = y;
            _z = z;
            return this;
        }

        /// <summary>
        /// The plain numbers are read as meters.
        /// </summary>
        public CoordinateBuilder WithXYZ(double x, double y, double z)
        {
            _x = Length.FromMeters(x);
            _y = Length.FromMeters(y);
            _z = Length.FromMeters(z);
            return this;
        }
    }
}
