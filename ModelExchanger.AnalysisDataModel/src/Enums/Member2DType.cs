namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a 2D member; used as a flexible enum, so other values travel as text.
    /// </summary>
    public enum Member2DType
    {
        Plate,
        Shell,
        Beam,
        Other
    }
}
