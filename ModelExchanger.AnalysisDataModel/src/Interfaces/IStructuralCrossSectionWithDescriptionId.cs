/*
 * Exposes a cross-section's description identifier as a read-only enum value.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IStructuralCrossSectionWithDescriptionId
    {
        Enums.DescriptionId DescriptionId { get; }
    }
}
