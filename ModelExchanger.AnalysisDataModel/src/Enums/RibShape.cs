namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Shape of a rib.
    /// </summary>
    public enum RibShape
    {
        TSym,
        LRight,
        LLeft,
        TNonSym,
        Automatic
    }
}
