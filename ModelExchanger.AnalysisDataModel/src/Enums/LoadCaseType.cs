/*
 * Names load case types as a plain enum numbered by position from zero, so inserting a member
 * renumbers those after it; Seismic, last, is 23.
 */
namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Load type of a load case.
    /// </summary>
    public enum LoadCaseType
    {
        /// <summary>
        /// Standard is 0, so it is what an unset LoadCaseType holds.
        /// </summary>
        Standard,
        OtherPermanent,
        AssemblyOn,
        AssemblyOff,
        Dead,
        Shrinkage,
        Prestress,
        SelfWeightCalculated,
        OtherVariable,
        Buoyancy,
        Equipment,
        Live,
        FloorLive,
        LiveLoadReduction,
        Accompanying,
        Rain,
        Snow,
        Wind,
        HoIn,
        Creep,
        VibrationInducedVariation,
        Temperature,
        Accidental,
        Seismic
    }
}
