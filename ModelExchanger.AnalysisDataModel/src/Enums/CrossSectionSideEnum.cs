namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Function：      The enum of cross-section side.
    /// </summary>
    public enum CrossSectionSideEnum
    {
        /// <summary>
        /// Values start at 1, so a default (0) value matches neither side.
        /// </summary>
        A = 1,
        B= 2
    }
}
