namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// How the local coordinate system of a 2D member is adjusted.
    /// </summary>
    public enum Member2DLCSType
    {
        XByVector,
        SameAsMembers1D
    }
}
