namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Behaviour of a 2D member.
    /// </summary>
    public enum Member2DBehaviour
    {
        LongTerm
    }
}
