/*
 * Defines specification kinds; Standard is zero, so it is the default value.
 */
namespace ModelExchanger.AnalysisDataModel.Enums
{
    public enum Specification
    {
        Standard,
        Temperature,
        StaticWind,
        Snow,
        Maintenance
    }
}
