/*
 * Pairs a coordinate with a pressure value. Two loads are equal when their locations are equal and
 * their pressures lie within an absolute tolerance. Equals(object) goes through EqualsHelp, so
 * runtime types must match exactly. Hashing uses only the location, which keeps equal loads on
 * equal hashes despite the tolerance.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Loads
{
    public class LoadInPointShared<TCoordinate> : IEquatable<LoadInPointShared<TCoordinate>>
        where TCoordinate : class, ICoordinate
    {
        /// <summary>
        /// Lets derived types create an instance without going through the location guard.
        /// </summary>
        protected LoadInPointShared()
        {
        }

        public LoadInPointShared(TCoordinate coordinate, Pressure pressure)
        {
            // The guard rejects a null coordinate, so instances built here always have a Location.
            Location = Guard.IsNotNull(coordinate, nameof(coordinate));
            Value = pressure;
        }

        public TCoordinate Location { get; internal set; }
        public Pressure Value { get; internal set; }

        public bool Equals(LoadInPointShared<TCoordinate> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // The reference check is skipped because EqualsHelp has already done it.
            return this.EqualsHelp<LoadInPointShared<TCoordinate>>(obj, other => { return Equals(other, false); });
        }

        public override int GetHashCode()
        {
            // Value is compared within a tolerance, so only the location feeds the hash.
            return EqualityComparer<TCoordinate>.Default.GetHashCode(Location);
        }

        /// <summary>
        /// Location must be non-null here, because its Equals is called directly.
        /// </summary>
        private bool Equals(LoadInPointShared<TCoordinate> other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(other, this))
                return true;
            if (other == null)
                return false;

            // Example: pressures 0.0005 apart compare equal, while pressures 0.002 apart do not.
            return Location.Equals(other.Location) && Value.Equals(other.Value, 0.001, ComparisonType.Absolute);
        }
    }
}
