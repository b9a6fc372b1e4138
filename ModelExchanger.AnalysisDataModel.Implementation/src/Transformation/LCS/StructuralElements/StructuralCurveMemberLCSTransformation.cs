/*
 * Moves a StructuralCurveMember between local systems in two steps. First the rotation of its LCS
 * adjustment is shifted by a quarter or half turn, then the analysis and structural begin/end
 * eccentricities are swapped and negated. The rotation step looks only at current when target is
 * Default, and only at target otherwise. The eccentricity flags come from the inherited
 * DetermineEccentricityOperations, which looks at target only when current is Default. The local
 * ProcessEccentricities applies those flags to four Y/Z pairs rather than a single Ey/Ez pair.
 */
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums;
using GarveNor;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.StructuralElements
{
    /// <summary>
    /// Provides the transformation to change the lcs of an <see cref="StructuralCurveMember"/>.
    /// </summary>
    public sealed class StructuralCurveMemberLCSTransformation : LocalCoordinateSystemTransformation<StructuralCurveMember>
    {
        #region Methods

        /// <summary>
        /// When neither system is Default, the rotation step uses target, while the eccentricity
        /// flags come from the to-default table for current.
        /// </summary>
        protected override void Transform(StructuralCurveMember instance, LocalCoordinateSystem current,
            LocalCoordinateSystem target)
        {
            if (target == LocalCoordinateSystem.Default)
            {
                TransformToDefault(instance, current);
            }
            else
            {
                TransformFromDefault(instance, target);
            }

            var ops = DetermineEccentricityOperations(current, target);
            ProcessEccentricities(instance,ops.swap,ops.invertEz,ops.invertEy);
        }

        /// <summary>
        /// Each angle here undoes the matching case of TransformFromDefault. A rotation of 30°
        /// moved to XMinusRotatedByNinety becomes -60°, and this method adds 90° to return it to
        /// 30°. Default and YMinusRotatedByNinety leave the rotation unchanged. A C# switch matches
        /// case labels regardless of where the default label sits, so only unlisted values throw.
        /// </summary>
        private void TransformToDefault(StructuralCurveMember instance, LocalCoordinateSystem current)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (current)
            {
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    instance.LCSAdjustment.Rotation += Angle.FromDegrees(90);
                    break;
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    instance.LCSAdjustment.Rotation += Angle.FromDegrees(180);
                    break;
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    instance.LCSAdjustment.Rotation -= Angle.FromDegrees(90);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(current), current, null);
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    break;
            }
        }

        /// <summary>
        /// The angles are the negatives of those in TransformToDefault. A half turn is subtracted
        /// for RotatedByOneEighty and RolledCByNinety, and a quarter turn is added for
        /// YRotatedByNinetyMinusYRotatedByNinety and RolledDByNinety.
        /// </summary>
        private void TransformFromDefault(StructuralCurveMember instance, LocalCoordinateSystem target)
        {
            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (target)
            {
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                    instance.LCSAdjustment.Rotation -= Angle.FromDegrees(90);
                    break;
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    instance.LCSAdjustment.Rotation -= Angle.FromDegrees(180);
                    break;
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    instance.LCSAdjustment.Rotation += Angle.FromDegrees(90);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(target), target, null);
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                    break;
            }
        }

        #endregion
        #region Eccentricity

        /// <summary>
        /// The base overload is private, so calls in this class resolve to this version. It
        /// exchanges Y and Z at both ends for the analysis and structural sets alike. Each tuple
        /// assignment reads all four values before writing any, so nothing is overwritten early.
        /// The swap comes before the inversions, so the flags refer to the exchanged values.
        /// </summary>
        private void ProcessEccentricities(IHasBeginAndEndEccentricities instance,bool swap,bool invertEz,bool invertEy)
        {
            if (swap)
            {
                (instance.AnalysisEccentricityYBegin,instance.AnalysisEccentricityYEnd,
                    instance.AnalysisEccentricityZBegin,instance.AnalysisEccentricityZEnd) =
                (
                    instance.AnalysisEccentricityZBegin,instance.AnalysisEccentricityZEnd,
                    instance.AnalysisEccentricityYBegin,instance.AnalysisEccentricityYEnd
                );

                (instance.StructuralEccentricityYBegin,instance.StructuralEccentricityYEnd,
                    instance.StructuralEccentricityZBegin,instance.StructuralEccentricityZEnd) =
                (
                    instance.StructuralEccentricityZBegin,instance.StructuralEccentricityZEnd,
                    instance.StructuralEccentricityYBegin,instance.StructuralEccentricityYEnd
                );
            }

            // Both ends of both sets are negated together, keeping begin and end consistent. With
            // ZBegin = 0.1 and ZEnd = -0.2, the results are -0.1 and 0.2.
            if (invertEz)
            {
                instance.AnalysisEccentricityZBegin *= -1;
                instance.AnalysisEccentricityZEnd *= -1;
                instance.StructuralEccentricityZBegin *= -1;
                instance.StructuralEccentricityZEnd *= -1;
            }

            // Y is negated after the swap, so with swap and invertEy both set, a former ZBegin of
            // 0.3 ends as YBegin = -0.3.
            if (invertEy)
            {
                instance.AnalysisEccentricityYBegin *= -1;
                instance.AnalysisEccentricityYEnd *= -1;
                instance.StructuralEccentricityYBegin *= -1;
                instance.StructuralEccentricityYEnd *= -1;
            }
        }
        #endregion
    }
}
