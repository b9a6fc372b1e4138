namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    /// <summary>
    /// Marks the rows of the information sheets (project and model), one object per sheet.
    /// </summary>
    public interface IExcelInformationObject : IExcelObject
    {
    }
}
