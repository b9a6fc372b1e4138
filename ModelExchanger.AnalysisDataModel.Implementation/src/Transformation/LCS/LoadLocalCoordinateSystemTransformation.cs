/*
 * Converts load data between the default local coordinate system and the other
 * LocalCoordinateSystem values, as protected helpers for derived classes. Each entry point picks
 * one non-default system, toLCS if it is not Default and fromLCS otherwise, and then applies a
 * fixed rule for that system. A direction may have Y and Z exchanged, a scalar value may be
 * negated depending on its axis, and an (x, y, z) vector is permuted with one or two components
 * negated. Moment directions are mapped onto action directions, go through the same rules and, for
 * a direction, are mapped back.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS
{
    public abstract class LoadLocalCoordinateSystemTransformation<T> : LocalCoordinateSystemTransformation<T> where T : IAnalysisObject
    {
        #region Methods

        /// <summary>
        /// Only one system decides the rule, so a change between two non-default systems uses toLCS
        /// alone. When both arguments are Default, the private overload reaches its default branch
        /// and throws ArgumentOutOfRangeException. The base Transform returns before this point
        /// when current equals target.
        /// </summary>
        protected ActionDirection DetermineDirection(ActionDirection currentDirection, LocalCoordinateSystem fromLCS, LocalCoordinateSystem toLCS)
        {
            return toLCS != LocalCoordinateSystem.Default ? DetermineDirection(toLCS, currentDirection) : DetermineDirection(fromLCS, currentDirection);
        }

        /// <summary>
        /// Moments reuse the force rules by converting to ActionDirection and back. For example,
        /// MomentDirection.Y becomes ActionDirection.Y, is swapped to Z under RolledIByNinety, and
        /// comes back as MomentDirection.Z.
        /// </summary>
        protected MomentDirection DetermineDirection(MomentDirection currentDirection, LocalCoordinateSystem fromLCS, LocalCoordinateSystem toLCS)
        {
            var act = ConvertToActionDirection(currentDirection);
            var dir = DetermineDirection(act, fromLCS, toLCS);
            return ConvertToMomentDirection(dir);
        }

        /// <summary>
        /// Only X, Y and Z have a counterpart here; any other MomentDirection throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ActionDirection ConvertToActionDirection(MomentDirection momentDirection)
        {
            switch (momentDirection)
            {
                case MomentDirection.X:
                    return ActionDirection.X;
                case MomentDirection.Y:
                    return ActionDirection.Y;
                case MomentDirection.Z:
                    return ActionDirection.Z;
                default:
                    throw new ArgumentOutOfRangeException(nameof(momentDirection), momentDirection, null);
            }
        }

        /// <summary>
        /// Vector, or any value other than X, Y and Z, throws here. On the moment path only X, Y or
        /// Z arrive, because SwapYAndZ maps those three among themselves.
        /// </summary>
        private MomentDirection ConvertToMomentDirection(ActionDirection actionDirection)
        {
            switch (actionDirection)
            {
                case ActionDirection.X:
                    return MomentDirection.X;
                case ActionDirection.Y:
                    return MomentDirection.Y;
                case ActionDirection.Z:
                    return MomentDirection.Z;
                default:
                    throw new ArgumentOutOfRangeException(nameof(actionDirection), actionDirection, null);
            }
        }

        /// <summary>
        /// The first four systems exchange Y and Z, and the next three keep the direction as it is.
        /// Any sign change for those systems comes from DetermineValue. Default is not listed, so
        /// it throws.
        /// </summary>
        private ActionDirection DetermineDirection(LocalCoordinateSystem localCoordinateSystem, ActionDirection current)
        {
            switch (localCoordinateSystem)
            {
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return SwapYAndZ(current);
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledCByNinety:
                    return current;
                default:
                    throw new ArgumentOutOfRangeException(nameof(localCoordinateSystem), localCoordinateSystem, null);
            }
        }

        /// <summary>
        /// X and Vector pass through unchanged, so only the Y and Z tags are ever exchanged.
        /// </summary>
        private ActionDirection SwapYAndZ(ActionDirection current)
        {
            switch (current)
            {
                case ActionDirection.X:
                    return ActionDirection.X;
                case ActionDirection.Y:
                    return ActionDirection.Z;
                case ActionDirection.Z:
                    return ActionDirection.Y;
                case ActionDirection.Vector:
                    return ActionDirection.Vector;
                default:
                    throw new ArgumentOutOfRangeException(nameof(current), current, null);
            }
        }

        #endregion

        #region value

        /// <summary>
        /// The direction passed in is the one the per-system rules test, so the tag given matters.
        /// Under RolledIByNinety a value tagged Y is negated, while the same value tagged Z is
        /// kept.
        /// </summary>
        protected IQuantity DetermineValue(IQuantity currentValue, ActionDirection direction, LocalCoordinateSystem fromLCS, LocalCoordinateSystem toLCS)
        {
            return toLCS != LocalCoordinateSystem.Default ? DetermineValue(toLCS, currentValue, direction) : DetermineValue(fromLCS, currentValue, direction);
        }

        protected IQuantity DetermineValue(IQuantity currentValue, MomentDirection direction, LocalCoordinateSystem fromLCS, LocalCoordinateSystem toLCS)
        {
            var actionDirection = ConvertToActionDirection(direction);
            return DetermineValue(currentValue, actionDirection, fromLCS, toLCS);
        }

        /// <summary>
        /// Under RotatedByOneEighty, 5 kN on Z becomes -5 kN, while on X it stays 5 kN.
        /// ActionDirection.Vector falls into the "not X" branch for RotatedByOneEighty and
        /// RolledCByNinety and is negated. YMinusRotatedByNinety changes nothing, and Default
        /// throws.
        /// </summary>
        private IQuantity DetermineValue(LocalCoordinateSystem localCoordinateSystem, IQuantity current, ActionDirection direction)
        {
            switch (localCoordinateSystem)
            {
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    return direction == ActionDirection.Y ? InvertQuantity(current) : current;
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    return direction == ActionDirection.X ? current : InvertQuantity(current);
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return direction == ActionDirection.Z ? InvertQuantity(current) : current;
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    return current;
                default:
                    throw new ArgumentOutOfRangeException(nameof(localCoordinateSystem), localCoordinateSystem, null);
            }
        }

        /// <summary>
        /// Negates by multiplying the numeric value by -1 and rebuilding the quantity in its own
        /// unit. For example, 3 kN becomes -3 kN in kN, with no conversion to another unit.
        /// </summary>
        private IQuantity InvertQuantity(IQuantity value)
        {
            return Quantity.From((double)value.Value * -1, value.Unit);
        }

        #endregion

        #region Vector

        /// <summary>
        /// Unlike the scalar helpers, the direction of travel matters here. A non-default toLCS
        /// applies the from-default mapping, and otherwise fromLCS gets the to-default mapping.
        /// Both branches accept Default and return the vector unchanged.
        /// </summary>
        protected (IQuantity x,IQuantity y, IQuantity z) DetermineVector((IQuantity x,IQuantity y, IQuantity z) vector, LocalCoordinateSystem fromLCS, LocalCoordinateSystem toLCS)
        {
            return toLCS != LocalCoordinateSystem.Default ? DetermineVectorFromDefault(vector, toLCS) : DetermineVectorToDefault(vector, fromLCS);
        }

        /// <summary>
        /// Under XMinusRotatedByNinety, (1, 2, 3) becomes (1, 3, -2), and
        /// DetermineVectorFromDefault maps that back to (1, 2, 3). Each case here is undone by the
        /// matching case there, and x is never changed.
        /// </summary>
        private (IQuantity x, IQuantity y, IQuantity z) DetermineVectorToDefault((IQuantity x, IQuantity y, IQuantity z) vector, LocalCoordinateSystem localCoordinateSystem)
        {
            switch (localCoordinateSystem)
            {
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    return vector;
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    return (vector.x, vector.z, InvertQuantity(vector.y));
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    return (vector.x, InvertQuantity(vector.y), InvertQuantity(vector.z));
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return (vector.x, InvertQuantity(vector.z), vector.y);
                default:
                    throw new ArgumentOutOfRangeException(nameof(localCoordinateSystem), localCoordinateSystem, null);
            }
        }

        /// <summary>
        /// Under RolledDByNinety, (1, 2, 3) becomes (1, 3, -2). The to-default rule (x, -z, y)
        /// returns that to (1, 2, 3).
        /// </summary>
        private (IQuantity x, IQuantity y, IQuantity z) DetermineVectorFromDefault((IQuantity x, IQuantity y, IQuantity z) vector, LocalCoordinateSystem localCoordinateSystem)
        {
            switch (localCoordinateSystem)
            {
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    return vector;
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    return (vector.x, InvertQuantity(vector.z), vector.y);
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    return (vector.x, InvertQuantity(vector.y), InvertQuantity(vector.z));
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return (vector.x, vector.z, InvertQuantity(vector.y));
                default:
                    throw new ArgumentOutOfRangeException(nameof(localCoordinateSystem), localCoordinateSystem, null);
            }
        }

        #endregion
    }
}
