namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Coordinate system of a free surface load.
    /// </summary>
    public enum FreeLoadCoordinateSystem
    {
        Global,
        Local
    }
}
