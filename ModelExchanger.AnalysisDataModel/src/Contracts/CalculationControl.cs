namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Which objects a calculation service works on.
    /// </summary>
    public enum CalculationControl
    {
        /// <summary>
        /// Every object is calculated.
        /// </summary>
        Undefined,

        /// <summary>
        /// Objects whose value is already set (not zero) are skipped.
        /// </summary>
        SkipInitializedOnly
    }
}
