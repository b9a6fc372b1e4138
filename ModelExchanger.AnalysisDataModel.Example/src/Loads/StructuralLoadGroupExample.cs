/*
 * Returns eight load groups named LG1 to LG8, each given a fresh Guid on every call, so two runs
 * never share ids. Only LG1 is permanent; the seven variable groups each set a Relation, mostly
 * Or, with LG6 as Exclusive and LG7 as Equals. LG2 to LG5 wrap their imposed load category in
 * FlexibleEnum, while LG8 assigns Load.ImposedCategoryJ directly. The load case example later
 * builds a name-keyed dictionary from these groups and reads LG1, LG6 and LG8 from it.
 */
using System;
using System.Collections.Generic;
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    /// <summary>
    /// Load groups reference nothing else in the model, so this example can run before the load
    /// case example, which looks groups up by these names.
    /// </summary>
    public sealed class StructuralLoadGroupExample : BaseExample<StructuralLoadGroup>
    {
        /// <summary>
        /// The names must stay unique, since a duplicate would make the load case example's
        /// ToDictionary throw. Renaming LG1, LG6 or LG8 makes its indexer throw
        /// KeyNotFoundException. Groups LG2 to LG5 and LG7 are not looked up by any example in this
        /// document, so changing them affects only this method's output.
        /// </summary>
        protected override IReadOnlyCollection<StructuralLoadGroup> CreateAnalysisObjects(AnalysisModel model)
        {
            // Only the imposed groups carry a Load category, each wrapped in FlexibleEnum; LG1,
            // LG6 and LG7 set none.
            return new StructuralLoadGroup[]
            {
                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG1",
                    loadGroupType: LoadGroupType.Permanent),

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG2",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Or,
                    Load = new FlexibleEnum<Load>(Load.ImposedCategoryA)
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG3",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Or,
                    Load = new FlexibleEnum<Load>(Load.ImposedCategoryG)
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG4",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Or,
                    Load = new FlexibleEnum<Load>(Load.ImposedCategoryH)
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG5",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Or,
                    Load = new FlexibleEnum<Load>(Load.ImposedCategoryI)
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG6",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Exclusive
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG7",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Equals
                },

                new StructuralLoadGroup(
                    id: Guid.NewGuid(),
                    name: "LG8",
                    loadGroupType: LoadGroupType.Variable)
                {
                    Relation = Relation.Or,
                    Load = Load.ImposedCategoryJ
            },
            };
        }
    }
}
