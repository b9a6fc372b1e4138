using System;

namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure
{
    /// <inheritdoc/>
    public sealed class ExcelConstants
        : IExcelConstants
    {
        /// <summary>
        /// Largest row count a worksheet can hold; rows beyond it do not fit on one sheet.
        /// </summary>
        public int WorksheetRowLimit { get; } = 1048576;

        /// <summary>
        /// Largest column count a worksheet can hold.
        /// </summary>
        public int WorksheetColumnLimit { get; } = 16384;

        /// <summary>
        /// Largest number of characters one cell can hold, which limits joined lists such as node
        /// names.
        /// </summary>
        public int CellCharacterLimit { get; } = 32767;

        /// <summary>
        /// Gets the supported SAF versions.
        /// </summary>
        public Version[] SafVersions => SupportedSafVersions;

        /// <summary>
        /// Gets the supported saf versions.
        /// </summary>
        /// <value>
        /// The supported saf versions.
        /// </value>
        public static Version[] SupportedSafVersions => new[]
        {
            new Version(1,0,0),
            new Version(1,0,1),
            new Version(1,0,2),
            new Version(1,0,3),
            new Version(1,0,4),
            new Version(1,0,5),
            new Version(1,0,6),
            new Version(1,0,7),
            new Version(1,0,8),
            new Version(1,0,9),
            new Version(2,0,0)
        };
    }
}
