namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// How the local coordinate system of a 1D member is adjusted.
    /// </summary>
    public enum CurveLCSType
    {
        Default,
        FromUCS,
        VectorY,
        VectorZ,
        PointY,
        PointZ
    }
}
