using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Cross-section given by a list of length parameters whose count depends on the kind of shape.
    /// </summary>
    public interface IStructuralCrossSectionWithParameters
    {
        // For Library always fill in 7 parameters.
        // For arbitrary shapes fill in as many values as needed.
        IReadOnlyList<Length> Parameters { get; }
    }
}
