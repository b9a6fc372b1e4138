namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
  /// <summary>
  ///   For what types do we support manipulations?
  /// </summary>
  public enum SupportedManipulationsFor
  {
    /// <summary>
    ///   Supports the manipulations for a class that inherits from
    ///   <see cref="ModelExchanger.Excel.DataAccess.Models.StructuralAnalysisModel.ExcelProxyElement" />.
    /// </summary>
    StructuralProxyElement,

    /// <summary>
    ///   Supports the manipulations for a class that inherits from
    ///   <see cref="ModelExchanger.Excel.DataAccess.Models.StructuralAnalysisModel.ExcelCrossSection" />.
    /// </summary>
    StructuralCrossSection,

    /// <summary>
    ///   Supports the manipulations for a class that inherits from <see cref="ModelExchanger.Excel.DataAccess.Models.Results.ExcelResultBase" />.
    /// </summary>
    Results
  }
}
