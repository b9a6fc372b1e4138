/*
 * Holds the identifier, name and grouping of an object behind IObjectIdentifier. The constructor
 * passes each argument through Guard.IsNotNullOrWhiteSpace and stores the returned value, while
 * the public setters assign without any guard.
 */
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;

namespace ModelExchanger.AnalysisDataModel
{
    public sealed class AnalysisObjectIdentifier : IObjectIdentifier
    {
        public AnalysisObjectIdentifier(string identifier, string name, string grouping)
        {
            ObjectIdentifier = Guard.IsNotNullOrWhiteSpace(identifier, nameof(identifier));
            ObjectName = Guard.IsNotNullOrWhiteSpace(name, nameof(name));
            ObjectGrouping = Guard.IsNotNullOrWhiteSpace(grouping, nameof(grouping));
        }

        public string ObjectGrouping { get; set; }

        public string ObjectName { get; set; }

        public string ObjectIdentifier { get; set; }
    }
}
