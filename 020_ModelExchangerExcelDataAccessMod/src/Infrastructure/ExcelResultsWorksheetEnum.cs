namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure {
    /// <summary>
    /// Result worksheet kinds; numbering starts at 1, so zero is not a valid value.
    /// </summary>
    public enum ExcelResultsWorksheetEnum {
        ExcelDisplacementInNodes0D = 1,
        ExcelInternalForces1D = 2,
        ExcelDeformation1D = 3,
    }
}
