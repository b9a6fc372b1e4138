namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Category of a load combination.
    /// </summary>
    public enum LoadCaseCombinationCategory
    {
        UltimateLimitState,
        ServiceabilityLimitState,
        AccidentalLimitState,
        NotDefined,
        AccordingNationalStandard
    }
}
