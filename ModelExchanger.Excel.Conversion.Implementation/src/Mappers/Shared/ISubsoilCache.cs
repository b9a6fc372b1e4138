using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared
{
    /// <summary>
    /// Represents an in-memory cacher of mapped Subsoils from SAF to ADM.
    /// </summary>
    public interface ISubsoilCache
    {
        /// <summary>
        /// Gets the already mapped macro subsoil
        /// </summary>
        Subsoil GetSubsoilFromExcel(IExcelHasSubsoil source);

        /// <summary>
        /// Gets the count of the cached subsoils
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Extracts the not-mapped subsoils
        /// </summary>
        IReadOnlyList<Subsoil> Subsoils { get; }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        void ClearCache();
    }
}
