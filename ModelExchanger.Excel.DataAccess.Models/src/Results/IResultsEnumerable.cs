/*
 * Exposes results as a non-generic sequence, so any element type fits.
 */
using System.Collections;

namespace ModelExchanger.Excel.DataAccess.Models.Results
{
    public interface IResultsEnumerable
    {
        IEnumerable Results { get; }
    }
}
