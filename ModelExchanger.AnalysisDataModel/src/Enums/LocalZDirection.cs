namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Direction of the local Z axis of a free surface load.
    /// </summary>
    public enum LocalZDirection
    {
        Up,
        Down
    }
}
