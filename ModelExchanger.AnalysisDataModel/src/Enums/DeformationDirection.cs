namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Direction of a prescribed support deformation.
    /// </summary>
    public enum DeformationDirection
    {
        X,
        Y,
        Z,
        Rx,
        Ry,
        Rz
    }
}
