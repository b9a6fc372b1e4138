/*
 * Builds one rigid member relation, RM1, that ties a point connection to a surface member. Both
 * are looked up by name in the model that the examples House runs before this one have filled.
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
    public sealed class RelConnectsRigidMemberExample : BaseExample<RelConnectsRigidMember>
    {
        protected override IReadOnlyCollection<RelConnectsRigidMember> CreateAnalysisObjects(AnalysisModel model)
        {
            // Each lookup builds its own name dictionary. ToDictionary throws on a repeated name,
            // and the indexers below throw KeyNotFoundException if N100 or S1v is missing.
            var structuralTransverseNode = model
                .OfType<StructuralPointConnection>()
                .ToDictionary(x => x.Name, x => x);

            var structuralMainSurface = model
                .OfType<StructuralSurfaceMember>()
                .ToDictionary(x => x.Name, x => x);

            // Links node "N100" to surface "S1v"; 1 is the edge index passed to the
            // constructor.
            return [
                new RelConnectsRigidMember(
                    Guid.NewGuid(),
                    "RM1",
                    structuralTransverseNode["N100"],
                    structuralMainSurface["S1v"],
                    1)
                ];
        }
    }
}
