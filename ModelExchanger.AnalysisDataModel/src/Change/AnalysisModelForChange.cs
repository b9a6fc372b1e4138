using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Change
{
    /// <summary>
    /// The objects to update, create and delete when a model is replaced by a new one, each group as a model.
    /// </summary>
    public sealed class AnalysisModelForChange
    {
        /// <summary>
        /// Gets or sets the objects held by both models.
        /// </summary>
        public AnalysisModel Update { get; set; }

        /// <summary>
        /// Gets or sets the objects held only by the new model.
        /// </summary>
        public AnalysisModel Create { get; set; }

        /// <summary>
        /// Gets or sets the objects held only by the current model.
        /// </summary>
        public AnalysisModel Delete { get; set; }
    }
}
