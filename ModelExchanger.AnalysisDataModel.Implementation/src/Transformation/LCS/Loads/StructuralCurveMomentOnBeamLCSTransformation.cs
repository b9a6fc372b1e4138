/*
 * Converts a beam line moment given in a local coordinate system between local-axis conventions,
 * changing Value1, Value2 and Direction in place. It goes either from the current convention to
 * the default one or from the default one to a target. Moments in other coordinate systems are
 * returned untouched. Unlike the curve force load, there is no vector form and no eccentricity
 * step.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.Loads
{
    public sealed class StructuralCurveMomentOnBeamLCSTransformation
        : LoadLocalCoordinateSystemTransformation<StructuralCurveMoment<CurveStructuralReferenceOnBeam>>
    {
        protected override void Transform(StructuralCurveMoment<CurveStructuralReferenceOnBeam> instance, LocalCoordinateSystem current, LocalCoordinateSystem target)
        {
            if (instance.CoordinateSystem != CoordinateSystem.Local)
            {
                return;
            }

            // The early return stops the from-default conversion from running again on values that
            // were just converted to default.
            if (target == LocalCoordinateSystem.Default)
            {
                TransformToDefault(instance, current);
                return;
            }

            TransformFromDefault(instance, target);
        }

        private void TransformToDefault(
                StructuralCurveMoment<CurveStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem current)
        {
            instance.Value1 = (TorquePerLength)DetermineValue(instance.Value1, instance.Direction, current, LocalCoordinateSystem.Default);

            // Value2 is converted whenever it is present, whatever the distribution, unlike the
            // curve force load.
            if (instance.Value2.HasValue)
            {
                instance.Value2 = (TorquePerLength?)DetermineValue(instance.Value2.Value, instance.Direction, current, LocalCoordinateSystem.Default);
            }

            instance.Direction = DetermineDirection(instance.Direction, current, LocalCoordinateSystem.Default);
        }

        private void TransformFromDefault(
                StructuralCurveMoment<CurveStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem target)
        {
            // Direction is mapped first, so both values receive the direction as named in the
            // target convention. This mirrors the to-default path, where they receive it as named
            // in current.
            instance.Direction = DetermineDirection(instance.Direction, LocalCoordinateSystem.Default, target);
            instance.Value1 = (TorquePerLength)DetermineValue(instance.Value1, instance.Direction, LocalCoordinateSystem.Default, target);

            if (instance.Value2.HasValue)
            {
                instance.Value2 = (TorquePerLength?)DetermineValue(instance.Value2.Value, instance.Direction, LocalCoordinateSystem.Default, target);
            }
        }
    }
}
