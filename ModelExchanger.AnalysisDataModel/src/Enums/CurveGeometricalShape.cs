namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Geometrical shape of a curve.
    /// </summary>
    public enum CurveGeometricalShape
    {
        Line,
        Polyline,
        CircleCP,
        Arc3P,
        Circle3P,
        ParaArc,
        Bezier,
        Spline
    }
}
