using System;

namespace ModelExchanger.AnalysisDataModel.Attributes
{
    /// <summary>
    /// Marks a property whose value may be left empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OptionalValueAttribute : Attribute
    {
    }
}
