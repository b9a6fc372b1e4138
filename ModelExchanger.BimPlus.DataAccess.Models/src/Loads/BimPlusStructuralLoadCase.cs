/*
 * Load case record that ties an action type, a load case type and an optional duration to its load
 * group, which it holds both as an object and by name.
 */
using System;

using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public class BimPlusStructuralLoadCase : BimPlusObjectAbstract
    {
        public string Description { get; set; }
        public ActionType ActionType { get; set; }
        public BimPlusStructuralLoadGroup LoadGroup { get; set; }
        public string LoadGroupName { get; set; }
        public LoadCaseType LoadType { get; set; }

        public Nullable<Duration> Duration { get; set; }
    }
}
