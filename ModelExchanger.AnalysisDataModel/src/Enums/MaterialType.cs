namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a material.
    /// </summary>
    public enum MaterialType
    {
        Concrete,
        Steel,
        Timber,
        Aluminium,
        Masonry,
        Other
    }
}
