/*
 * Builds one rigid link named RL1 over the point connections N105 and N106, which must already be
 * in the model when House runs this example.
 */
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Example.
    /// </summary>
    public sealed class RelConnectsRigidLinkExample : BaseExample<RelConnectsRigidLink>
    {
        protected override IReadOnlyCollection<RelConnectsRigidLink> CreateAnalysisObjects(AnalysisModel model)
        {
            // Indexes the point connections by name: a duplicate name throws inside ToDictionary,
            // and a missing N105 or N106 throws KeyNotFoundException below.
            var structuralPointConnection = model
                .OfType<StructuralPointConnection>()
                .ToDictionary(x => x.Name, x => x);

            return [
                new RelConnectsRigidLink(
                    Guid.NewGuid(),
                    "RL1",
                    [structuralPointConnection["N105"], structuralPointConnection["N106"]])
                ];
        }
    }
}
