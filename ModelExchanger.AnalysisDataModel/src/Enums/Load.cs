namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Load of a load group; used as a flexible enum, so other values travel as text.
    /// </summary>
    public enum Load
    {
        ImposedCategoryA,
        ImposedCategoryG,
        ImposedCategoryH,
        ImposedCategoryI,
        ImposedCategoryJ,
        Snow,
        Wind,
        Temperature,
        Undefined
    }
}
