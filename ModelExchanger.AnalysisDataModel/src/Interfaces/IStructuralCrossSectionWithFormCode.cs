/*
 * Exposes a cross-section's form code as a read-only enum value.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IStructuralCrossSectionWithFormCode
    {
        Enums.FormCode FormCode { get; }
    }
}
