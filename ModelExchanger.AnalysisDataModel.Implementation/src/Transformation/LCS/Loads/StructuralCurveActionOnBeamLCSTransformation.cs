/*
 * Rewrites a beam curve force load given in a local coordinate system so that its components match
 * another local-axis convention. It converts either from the current convention to the default
 * one, or from the default one to a requested target. Loads in any other coordinate system are
 * left as they are. Changes are made in place on the passed instance. A vector load has its
 * direction vectors converted, and any other load has its values and Direction enum remapped.
 * Eccentricities are converted afterwards for every local load.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.Loads
{
    public sealed class StructuralCurveActionOnBeamLCSTransformation
        : LoadLocalCoordinateSystemTransformation<StructuralCurveAction<CurveStructuralReferenceOnBeam>>
    {
        /// <summary>
        /// Each call takes only one leg of the conversion. On the path to a non-default target, the
        /// load values are read as if they were already in the default convention, and current is
        /// used only in the eccentricity step.
        /// </summary>
        protected override void Transform(StructuralCurveAction<CurveStructuralReferenceOnBeam> instance, LocalCoordinateSystem current, LocalCoordinateSystem target)
        {
            if (instance.CoordinateSystem != CoordinateSystem.Local)
            {
                return;
            }

            if (target == LocalCoordinateSystem.Default)
            {
                TransformToDefault(instance, current);
            }
            else
            {
                TransformFromDefault(instance, target);
            }

            // Eccentricities are converted for every local load, whichever branch ran, and this
            // step receives both current and target.
            TransformEccentricities(current, target, instance);
        }

        private void TransformToDefault(
                StructuralCurveAction<CurveStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem current)
        {
            // A vector load carries its own three components, so its Direction stays Vector and
            // only the components are rotated.
            if (instance.Direction == ActionDirection.Vector)
            {
                (IQuantity x, IQuantity y, IQuantity z) vector1 = DetermineVector((instance.DirectionVectorX, instance.DirectionVectorY, instance.DirectionVectorZ), current, LocalCoordinateSystem.Default);

                // DetermineVector returns IQuantity components, so each one is cast back to a
                // nullable ForcePerLength.
                instance.DirectionVectorX = (ForcePerLength?)vector1.x;
                instance.DirectionVectorY = (ForcePerLength?)vector1.y;
                instance.DirectionVectorZ = (ForcePerLength?)vector1.z;

                // The second vector is used only by a non-uniform load. For a uniform load it is
                // not converted and keeps its stored components.
                if (instance.Distribution != CurveDistribution.Uniform)
                {
                    (IQuantity x, IQuantity y, IQuantity z) vector2 = DetermineVector((instance.DirectionVectorX2, instance.DirectionVectorY2, instance.DirectionVectorZ2), current, LocalCoordinateSystem.Default);

                    instance.DirectionVectorX2 = (ForcePerLength?)vector2.x;
                    instance.DirectionVectorY2 = (ForcePerLength?)vector2.y;
                    instance.DirectionVectorZ2 = (ForcePerLength?)vector2.z;
                }
            }
            else
            {
                // Value1 is converted while Direction still names the axis in current, so
                // DetermineValue receives the non-default direction. Direction is rewritten only
                // afterwards.
                instance.Value1 = (ForcePerLength)DetermineValue(instance.Value1, instance.Direction, current, LocalCoordinateSystem.Default);

                // Value2 is skipped when it is absent or when the load is uniform, so a uniform
                // load keeps whatever Value2 holds.
                if (instance.Value2.HasValue && instance.Distribution != CurveDistribution.Uniform)
                {
                    instance.Value2 = (ForcePerLength?)DetermineValue(instance.Value2.Value, instance.Direction, current, LocalCoordinateSystem.Default);
                }

                instance.Direction = DetermineDirection(instance.Direction, current, LocalCoordinateSystem.Default);
            }
        }

        private void TransformFromDefault(
                StructuralCurveAction<CurveStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem target)
        {
            if (instance.Direction == ActionDirection.Vector)
            {
                (IQuantity x, IQuantity y, IQuantity z) vector1 = DetermineVector((instance.DirectionVectorX, instance.DirectionVectorY, instance.DirectionVectorZ), LocalCoordinateSystem.Default, target);

                instance.DirectionVectorX = (ForcePerLength?)vector1.x;
                instance.DirectionVectorY = (ForcePerLength?)vector1.y;
                instance.DirectionVectorZ = (ForcePerLength?)vector1.z;

                if (instance.Distribution != CurveDistribution.Uniform)
                {
                    (IQuantity x, IQuantity y, IQuantity z) vector2 = DetermineVector((instance.DirectionVectorX2, instance.DirectionVectorY2, instance.DirectionVectorZ2), LocalCoordinateSystem.Default, target);

                    instance.DirectionVectorX2 = (ForcePerLength?)vector2.x;
                    instance.DirectionVectorY2 = (ForcePerLength?)vector2.y;
                    instance.DirectionVectorZ2 = (ForcePerLength?)vector2.z;
                }
            }
            else
            {
                // This is the reverse order of the to-default path. Direction is mapped to target
                // first, so DetermineValue again receives the direction as named in the
                // non-default convention.
                instance.Direction = DetermineDirection(instance.Direction, LocalCoordinateSystem.Default, target);
                instance.Value1 = (ForcePerLength)DetermineValue(instance.Value1, instance.Direction, LocalCoordinateSystem.Default, target);

                if (instance.Value2.HasValue && instance.Distribution != CurveDistribution.Uniform)
                {
                    instance.Value2 = (ForcePerLength?)DetermineValue(instance.Value2.Value, instance.Direction, LocalCoordinateSystem.Default, target);
                }
            }
        }
    }
}
