/*
 * Describes a member thickness that is either constant or varies between two or three reference
 * points, each point paired with a thickness. The constructor sets Distribution: one thickness
 * gives Constant, two points accept only the listed directional or radial distributions, and three
 * points always give DirectionXY. Equality needs the same distribution and equal points, with
 * thicknesses matched within an absolute 1e-05. The hash takes only the distribution and the
 * points, so values within tolerance still hash alike.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class MemberThickness<TPoint> : IEquatable<MemberThickness<TPoint>> where TPoint : ICoordinate
    {
        [UsedImplicitly]
        private MemberThickness() { }

        /// <summary>
        /// Leaves all points at their default, which is null for reference types, and leaves the
        /// second and third thicknesses unset.
        /// </summary>
        public MemberThickness(Length thickness)
        {
            Distribution = SurfaceDistributionVarying.Constant;
            ThicknessFirst = thickness;
        }

        public MemberThickness(
            SurfaceDistributionVarying distribution,
            TPoint point1, Length thicknessFirst,
            TPoint point2, Length thicknessSecond)
        {
            // Any value outside the six listed, including Constant and DirectionXY, is rejected,
            // so those two come only from the other constructors.
            Distribution = Guard.IsDefined(
                distribution,
                nameof(distribution),
                SurfaceDistributionVarying.GlobalX,
                SurfaceDistributionVarying.GlobalY,
                SurfaceDistributionVarying.GlobalZ,
                SurfaceDistributionVarying.LocalX,
                SurfaceDistributionVarying.LocalY,
                SurfaceDistributionVarying.Radial
            );
            PointFirst = Guard.IsNotNull(point1, nameof(point1));
            PointSecond = Guard.IsNotNull(point2, nameof(point2));
            ThicknessFirst = thicknessFirst;
            ThicknessSecond = thicknessSecond;
        }
        public MemberThickness(
            TPoint point1, Length thicknessFirst,
            TPoint point2, Length thicknessSecond,
            TPoint point3, Length thicknessThird)
        {
            Distribution = SurfaceDistributionVarying.DirectionXY;
            PointFirst = Guard.IsNotNull(point1, nameof(point1));
            PointSecond = Guard.IsNotNull(point2, nameof(point2));
            ThicknessFirst = thicknessFirst;
            ThicknessSecond = thicknessSecond;

            // The third point and thickness are set only here, so a two-point thickness keeps them
            // unset.
            PointThird = Guard.IsNotNull(point3, nameof(point3));
            ThicknessThird = thicknessThird;
        }

        /// <summary>
        /// Setters are internal, so outside the assembly the properties keep the combination chosen
        /// by a constructor.
        /// </summary>
        public SurfaceDistributionVarying Distribution { get; internal set; }
        public Length ThicknessFirst { get; internal set; }
        public TPoint PointFirst { get; internal set; }
        public Length? ThicknessSecond { get; internal set; }
        public TPoint PointSecond { get; internal set; }
        public Length? ThicknessThird { get; internal set; }
        public TPoint PointThird { get; internal set; }

        public bool Equals(MemberThickness<TPoint> other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (EquatableHelp.CheckObjectReference(this, obj))
            {
                return true;
            }
            return obj is MemberThickness<TPoint> other && Equals(other, false);
        }

        private bool Equals(MemberThickness<TPoint> other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(this, other))
            {
                return true;
            }
            if (other is null)
            {
                return false;
            }
            // Points go through static object.Equals, so two nulls count as equal; constant
            // thicknesses 0.2 and 0.200004 in one unit are equal, because both sides have null
            // points and unset later thicknesses.
            return Distribution == other.Distribution &&
                   Equals(PointFirst, other.PointFirst) &&
                   ThicknessFirst.Equals(other.ThicknessFirst, 1e-05, ComparisonType.Absolute) &&
                   Equals(PointSecond, other.PointSecond) &&
                   LengthMatches(ThicknessSecond, other.ThicknessSecond) &&
                   Equals(PointThird, other.PointThird) && 
                   LengthMatches(ThicknessThird, other.ThicknessThird);
        }

        private static bool LengthMatches(Length? value, Length? otherValue)
        {
            if (value == null || otherValue == null)
            {
                // Returns true only when both values are unset.
                return value == null && otherValue == null;
            }
            return value.Value.Equals(otherValue.Value, 1e-05, ComparisonType.Absolute);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int)Distribution;
                // Thicknesses are compared within a tolerance, so they do not feed the hash.
                hashCode = (hashCode * 397) ^ EqualityComparer<TPoint>.Default.GetHashCode(PointFirst);
                // EqualityComparer.Default gives 0 for a null point, so the unset points of a
                // constant thickness hash without error.
                hashCode = (hashCode * 397) ^ EqualityComparer<TPoint>.Default.GetHashCode(PointSecond);
                hashCode = (hashCode * 397) ^ EqualityComparer<TPoint>.Default.GetHashCode(PointThird);
                return hashCode;
            }
        }
    }
}
