/*
 * Bundles an imported AnalysisModel with the validation results gathered for it and an open
 * metadata dictionary. Warnings, Errors and Infos filter ValidationResults by severity on every
 * read and build a fresh array each time, so repeated reads repeat the scan.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel
{
    public sealed class ImportResult
    {
        public ImportResult(AnalysisModel model,
            IReadOnlyList<ValidationResult> validationResults)
        {
            AnalysisModel = Guard.IsNotNull(model, nameof(model));
            ValidationResults = Guard.IsNotNull(validationResults, nameof(validationResults));
            // Metadata starts empty and is not a constructor argument, so entries are added after
            // construction through the mutable dictionary.
            Metadata = new Dictionary<string, object>();
        }

        public AnalysisModel AnalysisModel { get; }

        public IReadOnlyList<ValidationResult> ValidationResults { get; }

        public IReadOnlyCollection<ValidationResult> Warnings =>
            ValidationResults.Where(ve => ve.Severity == ValidationMessageSeverity.Warning).ToArray();

        public IReadOnlyCollection<ValidationResult> Errors =>
            ValidationResults.Where(ve => ve.Severity == ValidationMessageSeverity.Error).ToArray();

        public IReadOnlyCollection<ValidationResult> Infos =>
            ValidationResults.Where(x => x.Severity == ValidationMessageSeverity.Information).ToArray();

        public IDictionary<string, object> Metadata { get; }
    }
}
