/*
 * Holds the settings of one structural cross-section as plain settable properties. Its identifier
 * is the row number from the base class, and any polygon outlines are kept as a list of polygon
 * definitions.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries
{
  public sealed class AdvanceDesignStructuralCrossSection : AdvanceDesignObjectBase
  { 
    public string Material { get; set; }
    public string Profile { get; set; }
    public Length[] Parameters { get; set; }
    public CrossSectionType CrossSectionType { get; set; }
    public FormCode FormCode { get; set; }
    public ProfileLibraryId Shape { get; set; }
    public IReadOnlyList<AdvanceDesignPolygonDefinition> PolygonDefinitions { get; set; }
  }
}
