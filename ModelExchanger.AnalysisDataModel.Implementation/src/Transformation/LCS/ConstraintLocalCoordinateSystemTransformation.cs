/*
 * Helper base for transformations of objects that carry translation and rotation constraints.
 * SwapConstraints exchanges the Y and Z constraints for four of the local systems. It leaves them
 * as they are for four others, including Default, and throws for any other value. A swap done
 * twice restores the original constraints.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS
{
    public abstract class ConstraintLocalCoordinateSystemTransformation<T, TTranslation, TRotation> : LocalCoordinateSystemTransformation<T>
        where T: IAnalysisObject, IHasTranslationConstraints<TTranslation>, IHasRotationalConstraints<TRotation>
    {
        /// <summary>
        /// The caller picks which system is passed; the method only decides whether that system
        /// calls for a Y/Z exchange.
        /// </summary>
        protected void SwapConstraints(T instance, LocalCoordinateSystem lcs)
        {
            switch (lcs)
            {
                // Example: an instance with TranslationY = A and TranslationZ = B holds Y = B and
                // Z = A after this branch, and the rotation pair is exchanged the same way.
                case LocalCoordinateSystem.XMinusRotatedByNinety:
                case LocalCoordinateSystem.RolledIByNinety:
                case LocalCoordinateSystem.YRotatedByNinetyMinusYRotatedByNinety:
                case LocalCoordinateSystem.RolledDByNinety:
                    SwapTranslationYAndZ(instance);
                    SwapRotationYAndZ(instance);
                    break;
                case LocalCoordinateSystem.Default:
                case LocalCoordinateSystem.YMinusRotatedByNinety:
                case LocalCoordinateSystem.RotatedByOneEighty:
                case LocalCoordinateSystem.RolledCByNinety:
                    // No transformation
                    break;
                // Guards against enum values not covered by the two groups above, including any
                // value added to the enum later.
                default:
                    throw new ArgumentOutOfRangeException(nameof(lcs), lcs, null);
            }
        }

        /// <summary>
        /// The tuple assignment reads both values before writing, so no temporary variable is
        /// needed.
        /// </summary>
        private void SwapTranslationYAndZ(IHasTranslationConstraints<TTranslation> instance)
        {
            (instance.TranslationY, instance.TranslationZ) = (instance.TranslationZ, instance.TranslationY);
        }

        private void SwapRotationYAndZ(IHasRotationalConstraints<TRotation> instance)
        {
            (instance.RotationY, instance.RotationZ) = (instance.RotationZ, instance.RotationY);
        }
    }
}
