namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// National code of a model.
    /// </summary>
    public enum NationalCode
    {
        NL
    }
}
