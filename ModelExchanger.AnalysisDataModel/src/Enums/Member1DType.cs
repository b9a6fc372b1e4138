namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a 1D member; used as a flexible enum, so other values travel as text.
    /// </summary>
    public enum Member1DType
    {
        General,
        Beam,
        Column,
        Rafter
    }
}
