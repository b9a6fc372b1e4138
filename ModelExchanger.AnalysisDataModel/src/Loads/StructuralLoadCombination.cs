using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// A load combination: the load cases it combines, each with its factor and multiplier, enumerated in the
    /// order given.
    /// </summary>
    public sealed class StructuralLoadCombination : StructuralAnalysisObjectBase, ILoadAnalysisObject,
        IReadOnlyCollection<StructuralLoadCombinationData>, IEquatable<StructuralLoadCombination>
    {
        /// <summary>
        /// The combined load cases. It is the only non-public collection field, which the JSON import fills
        /// directly.
        /// </summary>
        private IReadOnlyList<StructuralLoadCombinationData> items = Array.Empty<StructuralLoadCombinationData>();
        private LoadCaseCombinationCategory m_Category;
        private LoadCaseCombinationStandard? m_NationalStandard;
        private LoadCaseCombinationType? m_Type;
        private string m_Description;

        /// <summary>
        /// Private parameterless constructor.
        /// </summary>
        private StructuralLoadCombination() { }

        /// <summary>
        /// Creates a new load combination.
        /// </summary>
        /// <param name="id">Internal model ID</param>
        /// <param name="name">Name of the load combination</param>
        /// <param name="category">Category of the combination</param>
        /// <param name="items">The combined load cases with their factors</param>
        public StructuralLoadCombination(Guid id, string name, LoadCaseCombinationCategory category, IReadOnlyList<StructuralLoadCombinationData> items)
            : base(id, name)
        {
            Guard.IsDefined(category, nameof(category));
            this.items = Guard.IsNotNull(items, nameof(items));
            Category = category;
        }

        /// <summary>
        /// Category of the combination (ultimate or serviceability limit state, according to a national standard, ...)
        /// </summary>
        public LoadCaseCombinationCategory Category
        {
            get => m_Category;
            set
            {
                m_Category = value;
                OnPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// National standard of the combination; only for the category according to a national standard.
        /// </summary>
        public LoadCaseCombinationStandard? NationalStandard
        {
            get => m_NationalStandard;
            set
            {
                m_NationalStandard = value;
                OnPropertyChanged(nameof(NationalStandard));
            }
        }

        /// <summary>
        /// Type of the combination
        /// </summary>
        public LoadCaseCombinationType? Type
        {
            get => m_Type;
            set
            {
                m_Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get => m_Description;
            set
            {
                m_Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Gets the number of combined load cases.
        /// </summary>
        public int Count => items.Count;

        public IEnumerator<StructuralLoadCombinationData> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public bool Equals(StructuralLoadCombination other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            return obj is StructuralLoadCombination other && Equals(other, false);
        }

        private bool Equals(StructuralLoadCombination other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // The combined load cases must match in the same order.
            return
                base.Equals(other)
                && Category == other.Category
                && NationalStandard == other.NationalStandard
                && Type == other.Type
                && string.Equals(Description, other.Description)
                && items.SequenceEqual(other.items);
        }

        /// <summary>
        /// Hash uses only base state.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
