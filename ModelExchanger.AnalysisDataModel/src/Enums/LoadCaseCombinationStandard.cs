/*
 * Names combination standards as a plain enum, in alphabetical order and numbered by position from
 * zero: EnAccidental1 is 0 and IbcLrfdUltimate is 12.
 */
namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// National standard of a load combination.
    /// </summary>
    public enum LoadCaseCombinationStandard
    {
        EnAccidental1,
        EnAccidental2,
        EnSeismic,
        EnSlsCharacteristic,
        EnSlsFrequent,
        EnSlsQuasiPermanent,
        EnUlsSetB,
        EnUlsSetC,
        IbcAsdSeismic,
        IbcAsdServiceability,
        IbcAsdUltimate,
        IbcLrfdSeismic,
        IbcLrfdUltimate
    }
}
