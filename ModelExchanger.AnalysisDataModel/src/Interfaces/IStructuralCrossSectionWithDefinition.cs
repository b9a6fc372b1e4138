/*
 * Gives a cross-section a settable composite profile definition, while the other cross-section
 * interfaces expose read-only values.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IStructuralCrossSectionWithDefinition
    {
        CompositeProfileDefinition Definition { get; set; }
    }
}
