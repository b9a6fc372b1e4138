namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Direction of a force action; Vector means the direction is given by a direction vector.
    /// </summary>
    public enum ActionDirection
    {
        X,
        Y,
        Z,
        Vector
    }
}
