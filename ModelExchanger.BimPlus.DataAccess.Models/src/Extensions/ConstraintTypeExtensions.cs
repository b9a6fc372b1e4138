/*
 * Maps the analysis model's constraint types onto the geometry library's smaller set of Free,
 * Fixed, Elastic and None.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using Infrastructure.Geometry.Enums;

    public static class ConstraintTypeExtensions
    {
        /// <summary>
        /// The one-way and flexible one-way variants map to the plain fixed and elastic constraints,
        /// so the direction they act in is lost.
        /// </summary>
        public static ConstraintType ToGeometryConstraintType(this AnalysisDataModel.Enums.ConstraintType coreConstraintType)
        {
            switch (coreConstraintType)
            {
                case AnalysisDataModel.Enums.ConstraintType.Free:
                    return ConstraintType.Free;

                // Rigid becomes Fixed, the same target as the compression-only and tension-only
                // variants below, so after conversion they can't be told apart.
                case AnalysisDataModel.Enums.ConstraintType.Rigid:
                    return ConstraintType.Fixed;

                case AnalysisDataModel.Enums.ConstraintType.Flexible:
                    return ConstraintType.Elastic;

                case AnalysisDataModel.Enums.ConstraintType.CompressionOnly:
                case AnalysisDataModel.Enums.ConstraintType.TensionOnly:
                    return ConstraintType.Fixed;

                case AnalysisDataModel.Enums.ConstraintType.FlexibleCompressionOnly:
                case AnalysisDataModel.Enums.ConstraintType.FlexibleTensionOnly:
                    return ConstraintType.Elastic;

                // Any other value, including an integer cast to the enum, gives None rather than
                // an exception.
                default:
                    return ConstraintType.None;
            }
        }
    }
}
