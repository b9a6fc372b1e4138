namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a translation or rotation constraint.
    /// </summary>
    public enum ConstraintType
    {
        Free,
        Rigid,
        Flexible,
        CompressionOnly,
        TensionOnly,
        NonLinear,
        FlexibleCompressionOnly,
        FlexibleTensionOnly
    }
}
