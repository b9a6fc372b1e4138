namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Why an analysis object is validated; the validators read it from the validation context.
    /// </summary>
    public enum ValidationMode
    {
        /// <summary>
        /// The whole model is validated.
        /// </summary>
        Normal,

        /// <summary>
        /// The object is about to be added to a model.
        /// </summary>
        Add,

        /// <summary>
        /// The object is already in the model and has been changed.
        /// </summary>
        Update
    }
}
