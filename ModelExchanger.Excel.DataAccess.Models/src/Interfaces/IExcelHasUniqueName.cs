namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    /// <summary>
    /// Row whose name is unique among the rows of its type, so other rows refer to it by name.
    /// </summary>
    public interface IExcelHasUniqueName
    {
        string Name { get; set; }
    }
}
