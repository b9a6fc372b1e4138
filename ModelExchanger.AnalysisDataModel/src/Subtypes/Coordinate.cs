/*
 * Represents a named point whose X, Y and Z are UnitsNet Length values. Two coordinates are equal
 * when each axis matches within an absolute tolerance of 1e-05; Name takes no part in equality.
 */
using System;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class Coordinate : ICoordinate, IEquatable<Coordinate>
    {
        private Coordinate()
        {
        }

        public Coordinate(string name, Length xCoordinate, Length yCoordinate, Length zCoordinate)
        {
            Name = name;
            X = xCoordinate;
            Y = yCoordinate;
            Z = zCoordinate;
        }

        public string Name { get; set; }

        public Length X { get; set; }

        public Length Y { get; set; }

        public Length Z { get; set; }

        public bool Equals(Coordinate other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // UnitsNet converts the other value into this instance's unit and applies the
            // tolerance there, so in metres 1 m and 1.000004 m match. Because of the tolerance,
            // equality is not transitive: of 0, 0.000008 and 0.000016 m, only neighbours match.
            return X.Equals(other.X, 1e-05, ComparisonType.Absolute) &&
                   Y.Equals(other.Y, 1e-05, ComparisonType.Absolute) &&
                   Z.Equals(other.Z, 1e-05, ComparisonType.Absolute);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            var other = obj as Coordinate;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            // X, Y and Z are compared within a tolerance, so none of them can feed the hash.
            return typeof(Coordinate).GetHashCode();
        }
    }
}
