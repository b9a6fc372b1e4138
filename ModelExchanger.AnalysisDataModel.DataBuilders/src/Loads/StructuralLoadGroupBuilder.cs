/*
 * Builds StructuralLoadGroup objects with the "LG" name prefix, defaulting to a variable group
 * with an exclusive relation and snow as its load. CreateModel passes only the group type to the
 * constructor and sets Load and Relation as properties.
 */
using System;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class StructuralLoadGroupBuilder : BuilderBase<StructuralLoadGroup, StructuralLoadGroupBuilder>
    {
        private Relation? _relation = Relation.Exclusive;
        private LoadGroupType _type = LoadGroupType.Variable;
        private FlexibleEnum<Load> _load = Load.Snow;
        protected override string NamePrefix => "LG";

        protected override StructuralLoadGroup CreateModel()
        {
            return new StructuralLoadGroup(Id, Name, _type){Load = _load, Relation = _relation};
        }

        public StructuralLoadGroupBuilder WithRelation(Relation? value = null)
        {
            _relation = value;
            return this;
        }

        public StructuralLoadGroupBuilder WithType(LoadGroupType value)
        {
            _type = value;
            return this;
        }

        public StructuralLoadGroupBuilder WithLoad(Load? value = null)
        {
            // A null argument, including a call with no argument, clears the load; otherwise the
            // enum value is wrapped in a new FlexibleEnum.
            _load = value == null ? null : new FlexibleEnum<Load>(value.Value);
            return this;
        }

        public StructuralLoadGroupBuilder WithLoad(string value)
        {
            // Null, empty or whitespace-only text clears the load; any other text is wrapped in a
            // FlexibleEnum as given.
            _load = string.IsNullOrWhiteSpace(value) ? null : new FlexibleEnum<Load>(value);
            return this;
        }
    }
}
