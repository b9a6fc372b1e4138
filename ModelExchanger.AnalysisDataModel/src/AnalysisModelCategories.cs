namespace ModelExchanger.AnalysisDataModel
{
    /// <summary>
    /// Names of the property categories the analysis objects group their properties in
    /// (used with <see cref="System.ComponentModel.CategoryAttribute"/>).
    /// </summary>
    public static class AnalysisModelCategories
    {
        public const string CommonProperties = "Common properties";

        public const string Definition = "Definition";

        public const string Eccentricity = "Eccentricity";

        public const string Parameters = "Parameters";

        public const string Position = "Position";
    }
}
