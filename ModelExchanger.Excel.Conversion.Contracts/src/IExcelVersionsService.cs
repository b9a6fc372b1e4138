using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    /// <summary>
    /// Lists the SAF versions the Excel converters accept, so callers can pick a target version.
    /// </summary>
    public interface IExcelVersionsService
    {
        /// <summary>
        /// Gets a list of supported SAF Excel versions in increasing order
        /// </summary>
        /// <returns>A list of <see cref="Version"/> in increasing order on the assembly version</returns>
        IReadOnlyList<Version> GetSupportedVersions();
    }
}
