/*
 * Holds a column's orientation angle as a plain settable value.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class ColumnDetails
    {
        public double OrientationAngle { get; set; }
    }
}
