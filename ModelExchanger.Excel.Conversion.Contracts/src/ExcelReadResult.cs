/*
 * Bundles an import result with a version into a read-only object whose two properties are set
 * only by its constructor.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using System;

namespace ModelExchanger.Excel.Conversion.Contracts
{
    public class ExcelReadResult
    {
        public ExcelReadResult(ImportResult importResult, Version safVersion)
        {
            // Unlike importResult, safVersion goes through no check, so SafVersion may be null.
            this.SafVersion = safVersion;
            this.ImportResult = importResult.IsNotNull(nameof(importResult));
        }

        public ImportResult ImportResult { get; }
        public Version SafVersion { get; }
    }
}
