namespace ModelExchanger.AnalysisDataModel.Enums.Results
{
    /// <summary>
    /// Load group a result belongs to.
    /// </summary>
    public enum LoadGroup
    {
        NotSet,
        ULS,
        Characteristic
    }
}
