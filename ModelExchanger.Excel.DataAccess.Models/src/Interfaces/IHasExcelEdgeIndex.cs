/*
 * Edge index as a nullable integer, so it can be left unset.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IHasExcelEdgeIndex
    {
        int? Edge { get; set; }
    }
}
