namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Connection of a rib to its 2D member.
    /// </summary>
    public enum TypeOfConnection
    {
        UserDefinedEccentricity
    }
}
