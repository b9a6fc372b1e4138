/*
 * Converts a single force acting at a point on a beam, if it is given in a local coordinate
 * system. It converts from the current local-axis convention to the default one, or from the
 * default one to a target. A vector-direction load has its three Force components rotated, while
 * any other load has its scalar Value and Direction enum remapped. Results are written back into
 * the same instance.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.Loads
{
    public sealed class StructuralPointActionOnBeamLCSTransformation
        : LoadLocalCoordinateSystemTransformation<StructuralPointAction<PointStructuralReferenceOnBeam>>
    {
        protected override void Transform(StructuralPointAction<PointStructuralReferenceOnBeam> instance, LocalCoordinateSystem current, LocalCoordinateSystem target)
        {
            // A load that is not given locally has nothing to remap and is left as it is.
            if (instance.CoordinateSystem != CoordinateSystem.Local)
            {
                return;
            }

            if (target == LocalCoordinateSystem.Default)
            {
                TransformToDefault(instance, current);
                return;
            }

            TransformFromDefault(instance, target);
        }

        private void TransformToDefault(
                StructuralPointAction<PointStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem source)
        {
            // For a vector load, Direction stays Vector and Value is not touched.
            if (instance.Direction == ActionDirection.Vector)
            {
                (IQuantity x, IQuantity y, IQuantity z) vector = DetermineVector((instance.DirectionVectorX, instance.DirectionVectorY, instance.DirectionVectorZ), source, LocalCoordinateSystem.Default);

                // DetermineVector works on IQuantity, so each component is cast back to a nullable
                // Force.
                instance.DirectionVectorX = (Force?)vector.x;
                instance.DirectionVectorY = (Force?)vector.y;
                instance.DirectionVectorZ = (Force?)vector.z;
            }
            else
            {
                // Value is converted before Direction changes, so DetermineValue receives the
                // direction as named in source.
                instance.Value = (Force)DetermineValue(instance.Value, instance.Direction, source, LocalCoordinateSystem.Default);
                instance.Direction = DetermineDirection(instance.Direction, source, LocalCoordinateSystem.Default);
            }
        }

        private void TransformFromDefault(
                StructuralPointAction<PointStructuralReferenceOnBeam> instance,
                LocalCoordinateSystem target)
        {
            if (instance.Direction == ActionDirection.Vector)
            {
                (IQuantity x, IQuantity y, IQuantity z) vector = DetermineVector((instance.DirectionVectorX, instance.DirectionVectorY, instance.DirectionVectorZ), LocalCoordinateSystem.Default, target);

                instance.DirectionVectorX = (Force?)vector.x;
                instance.DirectionVectorY = (Force?)vector.y;
                instance.DirectionVectorZ = (Force?)vector.z;
            }
            else
            {
                // Here Direction changes first, so DetermineValue receives the direction as named
                // in target. Swapping these two lines would pass the default-convention direction
                // instead.
                instance.Direction = DetermineDirection(instance.Direction, LocalCoordinateSystem.Default, target);
                instance.Value = (Force)DetermineValue(instance.Value, instance.Direction, LocalCoordinateSystem.Default, target);
            }
        }
    }
}
