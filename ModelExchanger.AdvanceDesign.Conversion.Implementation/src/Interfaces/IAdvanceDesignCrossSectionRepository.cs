/*
 * Declares a lookup from a cross-section definition to a structural cross-section, plus an integer
 * Order that each implementation supplies.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;

public interface IAdvanceDesignCrossSectionRepository
{
    AdvanceDesignStructuralCrossSection FindCrossSectionFromDefinition(
        AdvanceDesignCrossSectionDefinition definition);

    int Order { get; }
}
