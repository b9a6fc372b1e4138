/*
 * Builds one rigid cross relation named RC1 between the curve members B40 and B41, which are
 * looked up by name among the curve members already in the model.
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
    public sealed class RelConnectsRigidCrossExample : BaseExample<RelConnectsRigidCross>
    {
        protected override IReadOnlyCollection<RelConnectsRigidCross> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws on a repeated member name, and the indexers below throw if B40
            // or B41 is absent.
            var allCurveMembersByName = model
                .OfType<StructuralCurveMember>()
                .ToDictionary(x => x.Name, x => x);

            return [new RelConnectsRigidCross(Guid.NewGuid(), "RC1", allCurveMembersByName["B40"], allCurveMembersByName["B41"])];
        }
    }
}
