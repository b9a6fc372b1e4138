/*
 * Exposes a cross-section's profile as a read-only string.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IStructuralCrossSectionWithProfile
    {
        string Profile { get; }
    }
}
