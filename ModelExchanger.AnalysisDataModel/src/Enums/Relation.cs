namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Relation of the load cases in a load group.
    /// </summary>
    public enum Relation
    {
        Or,
        Exclusive,
        Equals
    }
}
