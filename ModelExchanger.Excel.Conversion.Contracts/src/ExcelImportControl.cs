using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    /// <summary>
    /// Defines optional parameters that can be provided to an Excel importer to customize the behaviour of the import
    /// </summary>
    public sealed class ExcelImportControl
    {
        /// <summary>
        /// Gets or sets the allowed validity level for the file to be imported
        /// </summary>
        public AnalysisModelImportValidity Validity { get; set; }

        /// <summary>
        /// Gets or sets the target version to import according to
        /// </summary>
        public Version TargetVersion { get; set; } = ExcelConstants.SupportedSafVersions.Last();

        /// <summary>
        /// Gets or sets whether the Edge Node indexes on Surface Connections in the source file are assumed to be zero based indexes
        /// </summary>
        public bool AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased { get; set; }

        /// <summary>
        /// Gets or sets a dictionary of keyed names and their corresponding Guid values to use in the import.
        /// </summary>
        public IDictionary<string, Guid> NamesToIdsMapping { get; set; }

        /// <inheritdoc/>
        public override string ToString() => $"{{ Validity = {Validity}, TargetVersion = {TargetVersion}, AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased = {AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased}, NamesToIdsMapping = {NamesToIdsMapping?.Count ?? 0}}}";
    }
}
