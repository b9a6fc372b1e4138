/*
 * Declares one method that takes an Advance Design cross-section definition and returns a
 * structural cross-section; implementations decide how the recognition happens.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;

public interface IAdvanceDesignCrossSectionRecognizerService
{
    AdvanceDesignStructuralCrossSection RecognizeCrossSection(AdvanceDesignCrossSectionDefinition definition);
}
