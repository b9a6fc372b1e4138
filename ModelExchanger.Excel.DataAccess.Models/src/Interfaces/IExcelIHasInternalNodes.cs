/*
 * The internal nodes of an element are held as one text value.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelIHasInternalNodes
    {
        string InternalNodes { get; set; }
    }
}
