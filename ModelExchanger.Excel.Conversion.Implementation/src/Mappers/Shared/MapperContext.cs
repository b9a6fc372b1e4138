/*
 * Carries mapping settings: whether surface-edge connection indexes are zero-based, and the unit
 * system.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public sealed class MapperContext : IMapperContext
    {
        public bool AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased { get; set; }

        /// <inheritdoc />
        public SystemOfUnits SystemOfUnits { get; set; }
    }
}
