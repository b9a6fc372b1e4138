namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Coordinate system in which a value is given.
    /// </summary>
    public enum CoordinateSystem
    {
        Global,
        Local
    }
}
