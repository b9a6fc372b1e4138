/*
 * Names a referenced member, 2D member, internal edge or rib as text, plus an edge index.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Interfaces
{
    public interface IExcelCurveStructuralReference : IHasExcelEdgeIndex
    {
        string Member { get; set; }
        string Member2D { get; set; }
        string InternalEdge { get; set; }
        string MemberRib { get; set; }
    }
}
