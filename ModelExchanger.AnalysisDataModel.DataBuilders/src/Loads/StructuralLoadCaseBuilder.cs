/*
 * Builds StructuralLoadCase objects with the "LC" name prefix and preset values: permanent action,
 * live case type, short duration, a sample description and a load group. Each With* method
 * replaces one value. CreateModel passes the action type, load group and case type to the
 * constructor and sets description and duration as properties afterwards.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralLoadCaseBuilder : BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>
    {
        /// <summary>
        /// Each builder instance builds its own load group when created, so cases from separate
        /// builders share a group only if WithLoadGroup is given the same one.
        /// </summary>
        private StructuralLoadGroup _loadGroup = new StructuralLoadGroupBuilder().Build();
        private ActionType _actionType = ActionType.Permanent;
        private LoadCaseType _type = LoadCaseType.Live;
        private string _description = "an interesting case";
        private Duration? _duration = Duration.Short;
        protected override string NamePrefix => "LC";

        protected override StructuralLoadCase CreateModel()
        {
            return new StructuralLoadCase(Id, Name, _actionType, _loadGroup, _type){Description = _description, Duration = _duration};
        }

        public StructuralLoadCaseBuilder WithLoadGroup(StructuralLoadGroup structuralLoadGroup)
        {
            _loadGroup = structuralLoadGroup;
            return this;
        }

        public StructuralLoadCaseBuilder WithActionType(ActionType value)
        {
            _actionType = value;
            return this;
        }

        public StructuralLoadCaseBuilder WithType(LoadCaseType value)
        {
            _type = value;
            return this;
        }

        /// <summary>
        /// A call without an argument sets the description to null rather than restoring the sample
        /// text; WithDuration below clears the duration the same way.
        /// </summary>
        public StructuralLoadCaseBuilder WithDescription(string value = null)
        {
            _description = value;
            return this;
        }

        public StructuralLoadCaseBuilder WithDuration(Duration? value = null)
        {
            _duration = value;
            return this;
        }


    }
}
