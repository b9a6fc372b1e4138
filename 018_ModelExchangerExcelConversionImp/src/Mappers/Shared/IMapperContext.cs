namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public interface IMapperContext
    {
        /// <summary>
        /// Tells whether surface edge indexes in the spreadsheet count from zero or from one.
        /// </summary>
        bool AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased { get; set; }
    }
}
