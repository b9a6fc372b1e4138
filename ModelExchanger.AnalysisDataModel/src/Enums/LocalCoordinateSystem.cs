namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Convention of the local coordinate systems of a model.
    /// </summary>
    public enum LocalCoordinateSystem
    {
        Default,
        YMinusRotatedByNinety,
        XMinusRotatedByNinety,
        RolledIByNinety,
        RotatedByOneEighty,
        RolledCByNinety,
        YRotatedByNinetyMinusYRotatedByNinety,
        RolledDByNinety
    }
}
