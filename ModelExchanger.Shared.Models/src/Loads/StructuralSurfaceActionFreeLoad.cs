/*
 * Models a free surface load in three shapes on a shared abstract base that holds the distribution
 * kind: a uniform pressure, a pressure that varies along one axis (two point values), and one that
 * varies over both axes (three point values). Constructors reject null point values and fix or
 * check the distribution. Every Equals(object) goes through EqualsHelp, so both objects must have
 * the same runtime type. Each subclass first calls the base comparison, which handles nulls and
 * distribution, and then compares its own values. Hashes start from the distribution ordinal, and
 * each value is folded in by multiplying by 397 and xoring.
 */
using ModelExchanger.Shared.Models.Enums;
using ModelExchanger.Shared.Models.Infrastructure;
using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Loads
{
    /// <summary>
    /// Base for free surface loads; equality and hash here use only Distribution.
    /// </summary>
    public abstract class StructuralSurfaceActionFreeLoadShared<TCoordinate> : IEquatable<StructuralSurfaceActionFreeLoadShared<TCoordinate>> where TCoordinate : class, IHasName
    {
        /// <summary>
        /// Leaves Distribution at the enum's default value until a subclass constructor assigns it.
        /// </summary>
        protected StructuralSurfaceActionFreeLoadShared()
        {
        }

        /// <summary>
        /// The setter is protected, and in the shown code only subclass constructors assign it, so
        /// it stays fixed after construction.
        /// </summary>
        public SurfaceDistribution Distribution { get; protected set; }

        public bool Equals(StructuralSurfaceActionFreeLoadShared<TCoordinate> other)
        {
            // The true flag lets a same-reference call return at once. The object overload passes
            // false because EqualsHelp has already made that check.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            return this.EqualsHelp<StructuralSurfaceActionFreeLoadShared<TCoordinate>>(obj, other => { return Equals(other, false); });
        }

        public override int GetHashCode()
        {
            // The enum ordinal serves as the hash, so loads with the same distribution share this
            // part.
            return ((int)Distribution);
        }

        /// <summary>
        /// Both Equals overloads share this method. Subclasses also reach it through base.Equals,
        /// so this is where a null other is rejected for the whole hierarchy.
        /// </summary>
        private bool Equals(StructuralSurfaceActionFreeLoadShared<TCoordinate> other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(other, this))
                return true;
            if (other == null)
                return false;

            return Distribution == other.Distribution;
        }
    }

    /// <summary>
    /// Load that varies along a single axis, given by two point values.
    /// </summary>
    public class StructuralSurfaceActionFreeLoadSharedOneDirection<TCoordinate>
        : StructuralSurfaceActionFreeLoadShared<TCoordinate>,
            IEquatable<StructuralSurfaceActionFreeLoadSharedOneDirection<TCoordinate>> where TCoordinate : class, ICoordinate {
        /// <summary>
        /// Leaves ValueFirst and ValueSecond null and Distribution at its default. The null checks
        /// in GetHashCode allow for this.
        /// </summary>
        protected StructuralSurfaceActionFreeLoadSharedOneDirection()
        {
        }

        public StructuralSurfaceActionFreeLoadSharedOneDirection(SurfaceDistribution distribution, LoadInPointShared<TCoordinate> valueFirst, LoadInPointShared<TCoordinate> valueSecond)
        {
            // Only DirectionX or DirectionY is accepted; uniform and two-axis loads have their own
            // types.
            Guard.IsTrue<ArgumentException>(distribution == SurfaceDistribution.DirectionX || distribution == SurfaceDistribution.DirectionY, $"Distribution can be only {SurfaceDistribution.DirectionX} or {SurfaceDistribution.DirectionY}");
            Distribution = distribution;
            // Stores the value Guard.IsNotNull returns after checking it, so validation and
            // assignment happen in one step.
            ValueFirst = Guard.IsNotNull(valueFirst, nameof(valueFirst));
            ValueSecond = Guard.IsNotNull(valueSecond, nameof(valueSecond));
        }

        /// <summary>
        /// The setters are internal, so code in this assembly can replace a point value after
        /// construction.
        /// </summary>
        public LoadInPointShared<TCoordinate> ValueFirst { get; internal set; }
        public LoadInPointShared<TCoordinate> ValueSecond { get; internal set; }

        public bool Equals(StructuralSurfaceActionFreeLoadSharedOneDirection<TCoordinate> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // EqualsHelp returns true for the same reference, and false for null or any other
            // runtime type. A one-direction load therefore never equals a two-direction or uniform
            // load.
            return this.EqualsHelp(obj, new Func<StructuralSurfaceActionFreeLoadSharedOneDirection<TCoordinate>, bool>(other => Equals(other, false)));
        }

        public override int GetHashCode()
        {
            // For a base hash h and point hashes a and b, the result is ((h*397)^a)*397^b. A
            // point's hash uses only its location, so loads whose pressures differ within the
            // tolerance still hash alike.
            var returnValue = base.GetHashCode();
            // Null checks allow for instances built through the protected constructor.
            returnValue = (returnValue * 397) ^ (this.ValueFirst != null ? this.ValueFirst.GetHashCode() : 0);
            returnValue = (returnValue * 397) ^ (this.ValueSecond != null ? this.ValueSecond.GetHashCode() : 0);

            return returnValue;
        }

        private bool Equals(StructuralSurfaceActionFreeLoadSharedOneDirection<TCoordinate> other, bool checkReference)
        {
            // No null check is needed below: base.Equals(other) binds to the base's typed Equals,
            // which returns false for a null other before any member of other is read.
            if (checkReference && EquatableHelp.CheckObjectReference(other, this))
                return true;

            // Value comparison goes through LoadInPointShared.Equals, so the pressure tolerance
            // applies.
            return base.Equals(other) &&
                   Distribution == other.Distribution &&
                   Equals(ValueFirst, other.ValueFirst) &&
                   Equals(ValueSecond, other.ValueSecond);
        }
    }

    /// <summary>
    /// Load that varies over both axes, given by three point values; Distribution is always
    /// DirectionXY.
    /// </summary>
    public class StructuralSurfaceActionFreeLoadSharedTwoDirections<TCoordinate> : StructuralSurfaceActionFreeLoadShared<TCoordinate>,
        IEquatable<StructuralSurfaceActionFreeLoadSharedTwoDirections<TCoordinate>> where TCoordinate : class, ICoordinate {
        protected StructuralSurfaceActionFreeLoadSharedTwoDirections()
        {
        }

        public StructuralSurfaceActionFreeLoadSharedTwoDirections(LoadInPointShared<TCoordinate> valueFirst, LoadInPointShared<TCoordinate> valueSecond, LoadInPointShared<TCoordinate> valueThird)
        {
            // Fixed by the type, so callers cannot supply a mismatched distribution.
            Distribution = SurfaceDistribution.DirectionXY;
            ValueFirst = Guard.IsNotNull(valueFirst, nameof(valueFirst));
            ValueSecond = Guard.IsNotNull(valueSecond, nameof(valueSecond));
            ValueThird = Guard.IsNotNull(valueThird, nameof(valueThird));
        }

        /// <summary>
        /// Points are matched by position in both Equals and GetHashCode, so the same three points
        /// in another order make an unequal load.
        /// </summary>
        public LoadInPointShared<TCoordinate> ValueFirst { get; internal set; }
        public LoadInPointShared<TCoordinate> ValueSecond { get; internal set; }
        public LoadInPointShared<TCoordinate> ValueThird { get; internal set; }

        public bool Equals(StructuralSurfaceActionFreeLoadSharedTwoDirections<TCoordinate> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            return this.EqualsHelp(obj, new Func<StructuralSurfaceActionFreeLoadSharedTwoDirections<TCoordinate>, bool>(other => Equals(other, false)));
        }

        public override int GetHashCode()
        {
            // Combines the base hash with all three point values in order, so swapping points
            // changes the hash.
            var returnValue = base.GetHashCode();
            returnValue = (returnValue * 397) ^ (this.ValueFirst != null ? this.ValueFirst.GetHashCode() : 0);
            returnValue = (returnValue * 397) ^ (this.ValueSecond != null ? this.ValueSecond.GetHashCode() : 0);
            returnValue = (returnValue * 397) ^ (this.ValueThird != null ? this.ValueThird.GetHashCode() : 0);

            return returnValue;
        }

        private bool Equals(StructuralSurfaceActionFreeLoadSharedTwoDirections<TCoordinate> other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(other, this))
                return true;

            // Static object.Equals compares the point values. It returns true for two nulls and
            // false for one, and otherwise calls LoadInPointShared.Equals(object), with its
            // exact-type check and 0.001 pressure tolerance.
            return base.Equals(other) &&
                   Distribution == other.Distribution &&
                   Equals(ValueFirst, other.ValueFirst) &&
                   Equals(ValueSecond, other.ValueSecond) &&
                   Equals(ValueThird, other.ValueThird);
        }
    }

    /// <summary>
    /// Constant pressure over the whole surface; it has no point locations.
    /// </summary>
    public class StructuralSurfaceActionFreeLoadSharedUniform<TCoordinate>
        : StructuralSurfaceActionFreeLoadShared<TCoordinate>,
            IEquatable<StructuralSurfaceActionFreeLoadSharedUniform<TCoordinate>> where TCoordinate : class, ICoordinate {
        /// <summary>
        /// Leaves Value at the default Pressure and Distribution at the enum's default.
        /// </summary>
        protected StructuralSurfaceActionFreeLoadSharedUniform()
        {
        }

        public StructuralSurfaceActionFreeLoadSharedUniform(Pressure loadUniform)
        {
            // Setting Uniform lets the base comparison and hash tell this load apart from the
            // varying ones.
            Distribution = SurfaceDistribution.Uniform;
            Value = loadUniform;
        }

        /// <summary>
        /// The setter is private, and the shown code assigns it only in the constructor, so the
        /// value cannot change after construction.
        /// </summary>
        public Pressure Value { get; private set; }

        public bool Equals(StructuralSurfaceActionFreeLoadSharedUniform<TCoordinate> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            return this.EqualsHelp(obj, new Func<StructuralSurfaceActionFreeLoadSharedUniform<TCoordinate>, bool>(other => Equals(other, false)));
        }

        public override int GetHashCode()
        {
            var returnValue = base.GetHashCode();
            returnValue = (returnValue * 397) ^ Value.GetHashCode();

            return returnValue;
        }

        private bool Equals(StructuralSurfaceActionFreeLoadSharedUniform<TCoordinate> other, bool checkReference)
        {
            // base.Equals rejects a null other before Value is read, as in the other subclasses.
            if (checkReference && EquatableHelp.CheckObjectReference(other, this))
                return true;

            // Pressures within 0.001 in this value's unit count as equal, matching
            // LoadInPointShared.
            return base.Equals(other) && Distribution == other.Distribution && Value.Equals(other.Value, 0.001, ComparisonType.Absolute);
        }
    }
}
