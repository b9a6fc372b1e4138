using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using System.Collections.Generic;

namespace ModelExchanger.Excel.Conversion.Implementation
{
    /// <summary>
    /// Provides access to information about supported Excel versions.
    /// </summary>
    public sealed class ExcelVersionsService : IExcelVersionsService
    {
        /// <summary>
        /// Gets the supported versions.
        /// </summary>
        /// <returns>The versions as defined by Excel.</returns>
        public IReadOnlyList<System.Version> GetSupportedVersions()
        {
            // The list is the one defined by the data access library, so this service has no
            // version list of its own to update.
            return ExcelConstants.SupportedSafVersions;
        }
    }
}
