/*
 * Holds an optional, settable parent Guid, which is null when unset.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasParentId
    {
        System.Nullable<System.Guid> ParentId { get; set; }
    }
}
