using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Interfaces.Models;

namespace ModelExchanger.AnalysisDataModel.Models
{
    /// <summary>
    /// Represents a results analysis model containing all results of a finished analysis.
    /// </summary>
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.Models.IAnalysisModel&lt;ModelExchanger.AnalysisDataModel.Interfaces.IResultAnalysisObject&gt;" />
    /// <seealso cref="System.Collections.Generic.IReadOnlyCollection&lt;ModelExchanger.AnalysisDataModel.Interfaces.IResultAnalysisObject&gt;" />
    public sealed class ResultsAnalysisModel : IAnalysisModel<IResultAnalysisObject>
    {
        /// <summary>
        ///     Internal dictionary of results, organized by result type
        /// </summary>
        internal readonly Dictionary<Type, HashSet<IResultAnalysisObject>> ObjectDictionary =
            new Dictionary<Type, HashSet<IResultAnalysisObject>>();

        /// <summary>
        /// Lookup of results by Id. It is not used by enumeration or Count, so callers have to keep
        /// it matching ObjectDictionary.
        /// </summary>
        internal readonly IDictionary<Guid, IResultAnalysisObject> DictionaryById =
            new Dictionary<Guid, IResultAnalysisObject>();

        #region Enumerables

        /// <summary>
        ///     The internal collection of results.
        /// </summary>
        public IEnumerator<IResultAnalysisObject> GetEnumerator()
        {
            // Results come out grouped by type. The order between the type groups follows
            // dictionary order and is not guaranteed.
            return ObjectDictionary.SelectMany(x => x.Value).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        ///     The number of results contained within the analysis mode's results.
        /// </summary>
        public int Count
        {
            // Walks every set on each call, so the cost grows with the number of results. Because
            // these are hash sets, an object counts once per type set that holds it.
            get { return ObjectDictionary.SelectMany(x => x.Value).Count(); }
        }

        #endregion
    }
}
