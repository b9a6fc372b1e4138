/*
 * Carries a type name, and its property name is the JSON key that the type resolver reads.
 */
namespace ModelExchanger.Json.Conversion.Implementation
{
    public class AnalysisObjectTypeInformation
    {
        public AnalysisObjectTypeInformation(string value)
        {
            AnalysisObjectType = value;
        }

        public string AnalysisObjectType { get; set; }
    }
}
