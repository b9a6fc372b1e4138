/*
 * Load combination that also acts as a read-only collection of its combination data entries, next
 * to its description, category, optional national standard and optional type. The entries are
 * fixed at construction, and enumeration, the indexer and Count all read the same private list.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public class BimPlusStructuralLoadCombination : BimPlusObjectAbstract, IReadOnlyCollection<BimPlusStructuralLoadCombinationData>
    {
        /// <summary>
        /// Starts empty, so the parameterless constructor gives Count 0 rather than a null list.
        /// </summary>
        private IReadOnlyList<BimPlusStructuralLoadCombinationData> data = new List<BimPlusStructuralLoadCombinationData>();

        public BimPlusStructuralLoadCombination()
        {
        }

        public BimPlusStructuralLoadCombination(IEnumerable<BimPlusStructuralLoadCombinationData> data)
        {
            // ToList copies the sequence, so later changes to the caller's source do not show
            // here, and a null sequence throws.
            this.data = data.ToList();
        }

        public string Description { get; set; }

        public LoadCaseCombinationCategory Category { get; set; }

        public LoadCaseCombinationStandard? NationalStandard { get; set; }

        public LoadCaseCombinationType? Type { get; set; }

        public IEnumerator<BimPlusStructuralLoadCombinationData> GetEnumerator()
        {
            return this.data.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public BimPlusStructuralLoadCombinationData this[int index]
        {
            get
            {
                return this.data[index];
            }
        }

        public int Count => this.data.Count;
    }
}
