namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure
{
    /// <summary>
    /// Layout of a worksheet; Worksheet is the zero value of an unset field.
    /// </summary>
    public enum ExcelWorksheetType
    {
        Worksheet = 0,
        InformationWorksheet = 1,
        MultipleTablesWorksheet = 2
    }
}
