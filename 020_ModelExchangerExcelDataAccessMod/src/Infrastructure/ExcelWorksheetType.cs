namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure
{
    /// <summary>
    /// Layout of a worksheet; Default is the zero value of an unset field.
    /// </summary>
    public enum ExcelWorksheetType
    {
        Default = 0,
        Information = 1,
        MultipleTables = 2
    }
}
