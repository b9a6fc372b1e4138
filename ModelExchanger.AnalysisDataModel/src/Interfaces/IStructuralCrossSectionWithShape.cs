/*
 * Exposes a cross-section's shape as a read-only profile library identifier.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IStructuralCrossSectionWithShape
    {
        ProfileLibraryId Shape { get; }
    }
}
