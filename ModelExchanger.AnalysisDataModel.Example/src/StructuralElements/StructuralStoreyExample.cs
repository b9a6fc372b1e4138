/*
 * Builds two storeys for the example model, Ground floor with a zero Length and First floor with
 * 3.6 metres; the model argument is not read.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    public sealed class StructuralStoreyExample : BaseExample<StructuralStorey>
    {
        protected override IReadOnlyCollection<StructuralStorey> CreateAnalysisObjects(Models.AnalysisModel model)
        {
            // Guid.NewGuid runs on every call, so repeated calls give storeys with different ids.
            return new[]
                   {
                       new StructuralStorey(Guid.NewGuid(),
                                            "Ground floor",
                                            UnitsNet.Length.Zero),
                       new StructuralStorey(Guid.NewGuid(),
                                            "First floor",
                                            UnitsNet.Length.FromMeters(3.6))
                   };
        }
    }
}
