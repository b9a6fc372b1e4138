namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Elements a surface load is distributed to.
    /// </summary>
    public enum SurfaceActionDistributionTo
    {
        EdgesAnd1DMembers,
        Nodes
    }
}
