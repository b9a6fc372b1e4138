namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using Infrastructure.Geometry.Enums;

    public static class ConstraintTypeExtensions
    {
        /// <summary>
        /// The ProtectOpenings variants map to the plain negative constraints, so the flag about
        /// openings is lost.
        /// </summary>
        public static ConstraintType ToGeometryConstraintType(this AnalysisDataModel.Enums.ConstraintType coreConstraintType)
        {
            switch (coreConstraintType)
            {
                case AnalysisDataModel.Enums.ConstraintType.None:
                    return ConstraintType.None;

                case AnalysisDataModel.Enums.ConstraintType.X:
                    return ConstraintType.X;

                case AnalysisDataModel.Enums.ConstraintType.Y:
                    return ConstraintType.Y;

                case AnalysisDataModel.Enums.ConstraintType.NegativeX:
                case AnalysisDataModel.Enums.ConstraintType.NegativeXProtectOpenings:
                    return ConstraintType.NegativeX;

                case AnalysisDataModel.Enums.ConstraintType.NegativeY:
                case AnalysisDataModel.Enums.ConstraintType.NegativeYProtectOpenings:
                    return ConstraintType.NegativeY;

                // Unknown values map to None instead of throwing.
                default:
                    return ConstraintType.None;
            }
        }
    }
}
