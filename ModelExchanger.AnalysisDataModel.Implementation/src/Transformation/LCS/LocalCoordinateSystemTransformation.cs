/*
 * Base for transformations that move one analysis object type T between local coordinate systems.
 * The public Transform checks that the instance is not null and is of type T, does nothing when
 * source and target are equal, and otherwise passes the cast object to the derived override. The
 * eccentricity helpers turn a pair of systems into swap and sign-flip flags. They apply those
 * flags to a single Ey/Ez pair, and subclasses can reuse the flag logic for other eccentricity
 * shapes.
 */
using GarveNor.CodeContracts;
using System;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS
{
    public abstract class LocalCoordinateSystemTransformation<T> : ICoordinateSystemTransformation<LocalCoordinateSystem> where T: IAnalysisObject
    {
        #region Property

        public Type TargetType => typeof(T);

        #endregion

        #region Methods

        /// <summary>
        /// The guards run before the equality check, so an object of the wrong type throws even
        /// when no change is needed. The early return means derived code never sees equal systems,
        /// which some of the per-system switches, such as those for loads, would reject when both
        /// are Default.
        /// </summary>
        public void Transform(IAnalysisObject instance, LocalCoordinateSystem current, LocalCoordinateSystem target)
        {
            Guard.IsNotNull(instance, nameof(instance));
            Guard.IsOfType(TargetType, instance, nameof(instance));

            if (current == target)
            {
                return;
            }

            Transform((T) instance, current, target);
        }

        protected abstract void Transform(T instance, LocalCoordinateSystem current, LocalCoordinateSystem target);

        #endregion

        #region Eccentricity

        protected void TransformEccentricities(LocalCoordinateSystem current,LocalCoordinateSystem target, IHasSingleEccentricities instance)
        {
            var ops = DetermineEccentricityOperations(current,target);
            ProcessEccentricities(instance,ops.swap,ops.invertEz,ops.invertEy);
        }

        /// <summary>
        /// The swap runs first, so the invert flags apply to the values after the exchange. With Ey
        /// = 2, Ez = 3 and flags (true, true, false), the result is Ey = 3, Ez = -2.
        /// </summary>
        private void ProcessEccentricities(IHasSingleEccentricities instance,bool swap,bool invertEz,bool invertEy)
        {
            if (swap)
            {
                (instance.EccentricityEy,instance.EccentricityEz) = 
                    (instance.EccentricityEz,instance.EccentricityEy);
            }

            if (invertEz)
            {
                instance.EccentricityEz *= -1;
            }

            if (invertEy)
            {
                instance.EccentricityEy *= -1;
            }
        }

        /// <summary>
        /// Only one system decides the flags. A Default source uses the from-default table for
        /// target, and any other source uses the to-default table for itself, with target ignored.
        /// </summary>
        protected (bool swap, bool invertEz, bool invertEy) DetermineEccentricityOperations(LocalCoordinateSystem source, LocalCoordinateSystem target)
        {
            return source == LocalCoordinateSystem.Default ? DetermineEccentricityOperationsFromDefault(target) : DetermineEccentricityOperationsToDefault(source);
        }

        /// <summary>
        /// Each row here is undone by the matching row of the to-default table.
        /// XMinusRotatedByNinety turns Ey = 2, Ez = 3 into Ey = 3, Ez = -2. The to-default row
        /// (swap, negate Ey) then gives Ey = -2, Ez = 3 and finally Ey = 2, Ez = 3.
        /// </summary>
        private (bool swap, bool invertEz, bool invertEy) DetermineEccentricityOperationsFromDefault(LocalCoordinateSystem target)
        {
            switch (target)
            {
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    return (false, false, false);
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    return (true, true, false);
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    return (false, true, true);
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return (true, false, true);
                default:
                    throw new ArgumentOutOfRangeException(nameof(target), target, null);
            }
        }

        /// <summary>
        /// Default is listed here as well, although DetermineEccentricityOperations sends a Default
        /// source to the from-default table instead.
        /// </summary>
        private (bool swap, bool invertEz, bool invertEy) DetermineEccentricityOperationsToDefault(LocalCoordinateSystem source)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (source)
            {
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    return (false, false, false);
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    return (true, false, true);
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    return (false, true, true);
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    return (true, true, false);
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }

        #endregion
    }
}
