/*
 * Converts a point moment on a beam, when it is given in a local coordinate system, between
 * local-axis conventions by remapping its scalar Value and its Direction. It goes either from the
 * current convention to the default one or from the default one to a target.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.Loads
{
    public sealed class StructuralPointMomentOnBeamLCSTransformation
        : LoadLocalCoordinateSystemTransformation<StructuralPointMoment<PointStructuralReferenceOnBeam>>
    {
        protected override void Transform(StructuralPointMoment<PointStructuralReferenceOnBeam> instance, LocalCoordinateSystem current, LocalCoordinateSystem target)
        {
            if (instance.CoordinateSystem != CoordinateSystem.Local)
            {
                return;
            }

            // Each call runs only one leg: a default target ends here, so no from-default
            // conversion follows.
            if (target == LocalCoordinateSystem.Default)
            {
                TransformToDefault(instance, current);
                return;
            }

            TransformFromDefault(instance, target);
        }

        private void TransformToDefault(
                StructuralPointMoment<PointStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem source)
        {
            // Value is computed with the direction still named in source, and only then is
            // Direction rewritten.
            instance.Value = (Torque)DetermineValue(instance.Value, instance.Direction, source, LocalCoordinateSystem.Default);
            instance.Direction = DetermineDirection(instance.Direction, source, LocalCoordinateSystem.Default);
        }

        private void TransformFromDefault(
                StructuralPointMoment<PointStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem target)
        {
            // Direction goes first here, so Value is computed with the direction named in target,
            // the counterpart of the source direction used on the to-default path.
            instance.Direction = DetermineDirection(instance.Direction, LocalCoordinateSystem.Default, target);
            instance.Value = (Torque)DetermineValue(instance.Value, instance.Direction, LocalCoordinateSystem.Default, target);
        }
    }
}
