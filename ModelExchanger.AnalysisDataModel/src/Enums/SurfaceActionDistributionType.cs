namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// How a surface load is distributed.
    /// </summary>
    public enum SurfaceActionDistributionType
    {
        NoDistribution,
        OneWayDistribution,
        TwoWayDistribution
    }
}
