using System;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Comparison
{
    /// <summary>
    /// One object found by a model comparison: its Id, name and type, kept after the object itself may be gone.
    /// Entries with the same Id are equal.
    /// </summary>
    public sealed class AnalysisModelComparisonEntry : IEquatable<AnalysisModelComparisonEntry>
    {
        public AnalysisModelComparisonEntry(IAnalysisObject analysisObject)
        {
            Guard.IsNotNull(analysisObject, nameof(analysisObject));

            Id = analysisObject.Id;
            Name = analysisObject.Name;
            Type = analysisObject.GetType();
        }

        public Guid Id { get; }

        public string Name { get; }

        /// <summary>
        /// Gets the runtime type of the object.
        /// </summary>
        public Type Type { get; }

        public bool Equals(AnalysisModelComparisonEntry other)
        {
            return other != null && Id == other.Id;
        }

        public override bool Equals(object obj) => Equals(obj as AnalysisModelComparisonEntry);

        public override int GetHashCode() => Id.GetHashCode();
    }
}
