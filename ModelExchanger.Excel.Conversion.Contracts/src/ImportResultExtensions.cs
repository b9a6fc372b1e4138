using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using System;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    /// <summary>
    /// Extension helpers for reading import details stored in ImportResult metadata.
    /// </summary>
    public static class ImportResultExtensions
    {
        /// <summary>
        /// Gets the SAF version that the data was imported from
        /// </summary>
        /// <param name="importResult">The import result containing the origin of the data to check</param>
        /// <returns>The original version that the data was imported from</returns>
        public static Version GetSafSourceVersion(this ImportResult importResult)
        {
            // When the metadata has no original version entry, the newest supported version is
            // returned, the same default as ExcelImportControl.TargetVersion. The stored value is
            // cast directly, so anything other than a Version under that key throws
            // InvalidCastException, and a null Metadata throws before the lookup.
            return importResult.Metadata.ContainsKey(MetadataKeys.OriginalVersion) ? ((Version)importResult.Metadata[MetadataKeys.OriginalVersion]) : ExcelConstants.SupportedSafVersions.Last();
        }

        /// <summary>
        /// Defines keys that can be used to retrieve import data from the metadata property of the import result
        /// </summary>
        internal static class MetadataKeys
        {
            /// <summary>
            /// Defines the key for accessing the original version data from the import result metadata
            /// </summary>
            internal const string OriginalVersion = nameof(OriginalVersion);
        }
    }
}
