namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Orientation of the global coordinate system.
    /// </summary>
    public enum GlobalCoordinateSystem
    {
        ZVertical
    }
}
