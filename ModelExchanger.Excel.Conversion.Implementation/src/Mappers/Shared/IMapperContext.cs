using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    public interface IMapperContext
    {
        /// <summary>
        /// Tells whether surface edge indexes in the spreadsheet count from zero or from one.
        /// </summary>
        bool AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased { get; set; }

        /// <summary>
        /// Unit system of the workbook, for the values the spreadsheet keeps as text (the polygon
        /// contours of composite shapes).
        /// </summary>
        SystemOfUnits SystemOfUnits { get; set; }
    }
}
