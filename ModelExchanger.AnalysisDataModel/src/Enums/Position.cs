namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// End of a member a hinge sits at.
    /// </summary>
    public enum Position
    {
        Begin,
        End,
        Both
    }
}
