/*
 * Converts the analysis model's Origin into the geometry library's Start or End origin and rejects
 * every other value.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using GarveNor.CodeContracts;

    using Infrastructure.Geometry.Enums;

    public static class OriginExtensions
    {
        public static Origin ToGeometryOrigin(this AnalysisDataModel.Enums.Origin coreOrigin)
        {
            Guard.IsDefined(coreOrigin, nameof(coreOrigin));

            switch (coreOrigin)
            {
                case ModelExchanger.AnalysisDataModel.Enums.Origin.FromStart:
                    return Origin.Start;

                case ModelExchanger.AnalysisDataModel.Enums.Origin.FromEnd:
                    return Origin.End;

                // A value that gets past the guard but is neither FromStart nor FromEnd throws
                // NotSupportedException naming that value.
                default:
                    throw new System.NotSupportedException($"{coreOrigin} is not suppored as geometry origin.");
            }
        }
    }
}
