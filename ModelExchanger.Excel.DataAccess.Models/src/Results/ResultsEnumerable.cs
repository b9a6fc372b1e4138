/*
 * Wraps a sequence of results so that it is itself a result object and can be enumerated. It
 * exposes the sequence both as typed and through the non-generic IResultsEnumerable.
 */
using System.Collections.Generic;
using System.Collections;

namespace ModelExchanger.Excel.DataAccess.Models.Results
{
    public class ResultsEnumerable<T>
        : ExcelResultBase, IResultsEnumerable, IEnumerable<T>
        where T : ExcelResultBase
    {
        public IEnumerable<T> Results { get; }

        IEnumerable IResultsEnumerable.Results => this.Results;

        /// <summary>
        /// Stores the reference as given without copying it. Each enumeration runs the source
        /// again, so a lazy query is evaluated once per pass.
        /// </summary>
        public ResultsEnumerable(IEnumerable<T> results)
        {
            this.Results = results;
        }

        public IEnumerator<T> GetEnumerator() => this.Results.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
