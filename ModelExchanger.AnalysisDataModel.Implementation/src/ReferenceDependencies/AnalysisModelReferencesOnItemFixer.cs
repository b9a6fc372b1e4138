/*
 * Fixes the references of one analysis object so they point at the objects stored in a given
 * analysis model, by passing it to the batch reference fixer with an id lookup backed by the model
 * query.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using GarveNor.CodeContracts;

    using ModelExchanger.AnalysisDataModel.Contracts;
    using ModelExchanger.AnalysisDataModel.Models;

    internal sealed class AnalysisModelReferencesOnItemFixer : IAnalysisModelReferencesOnItemFixer
    {
        private readonly IAnalysisModelReferenceFixer referenceFixer;

        private readonly IAnalysisModelQuery modelQuery;

        /// <summary>
        /// Creates an instance of <see cref="AnalysisModelReferencesOnItemFixer"/>.
        /// </summary>
        public AnalysisModelReferencesOnItemFixer(
            IAnalysisModelReferenceFixer referenceFixer,
            IAnalysisModelQuery modelQuery)
        {
            this.referenceFixer = referenceFixer;
            this.modelQuery = modelQuery;
        }

        /// <inheritdoc cref="IAnalysisModelReferencesOnItemFixer"/>
        public void FixReferences(AnalysisModel targetModel, IAnalysisObject analysisObject)
        {
            Guard.IsNotNull(targetModel, nameof(targetModel));
            Guard.IsNotNull(analysisObject, nameof(analysisObject));

            // With a one-element array and a non-null lookup the batch fixer never takes its false
            // branch, so its result is not needed here.
            this.referenceFixer.FixReferences(new[] { analysisObject }, id => this.modelQuery.GetById(targetModel, id));
        }
    }
}
