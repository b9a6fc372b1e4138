using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Comparison
{
    /// <summary>
    /// The result of comparing two models: the new, deleted and updated objects, each keyed by Id. A comparison
    /// holds the entries of one kind and takes the other kinds from the comparison it was built on.
    /// </summary>
    public sealed class AnalysisModelComparison
    {
        /// <summary>
        /// The kinds of entries of a comparison.
        /// </summary>
        public enum AnalysisModelComparisonEntryType
        {
            New,
            Deleted,
            Updated
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisModelComparison"/> class.
        /// </summary>
        /// <param name="entries">The entries of the given kind.</param>
        /// <param name="entryType">The kind of the entries.</param>
        /// <param name="previousComparison">The comparison the other kinds are taken from; null when there is none.</param>
        public AnalysisModelComparison(ISet<AnalysisModelComparisonEntry> entries, AnalysisModelComparisonEntryType entryType, AnalysisModelComparison previousComparison)
        {
            Guard.IsNotNull(entries, nameof(entries));

            var entriesById = entries.ToDictionary(x => x.Id, x => x);

            New = entryType == AnalysisModelComparisonEntryType.New ? entriesById : previousComparison?.New ?? new Dictionary<Guid, AnalysisModelComparisonEntry>();
            Deleted = entryType == AnalysisModelComparisonEntryType.Deleted ? entriesById : previousComparison?.Deleted ?? new Dictionary<Guid, AnalysisModelComparisonEntry>();
            Updated = entryType == AnalysisModelComparisonEntryType.Updated ? entriesById : previousComparison?.Updated ?? new Dictionary<Guid, AnalysisModelComparisonEntry>();
        }

        /// <summary>
        /// Gets the objects of the second model whose Id the first does not hold.
        /// </summary>
        public IDictionary<Guid, AnalysisModelComparisonEntry> New { get; }

        /// <summary>
        /// Gets the objects of the first model whose Id the second does not hold.
        /// </summary>
        public IDictionary<Guid, AnalysisModelComparisonEntry> Deleted { get; }

        /// <summary>
        /// Gets the objects held by both models that differ.
        /// </summary>
        public IDictionary<Guid, AnalysisModelComparisonEntry> Updated { get; }
    }
}
