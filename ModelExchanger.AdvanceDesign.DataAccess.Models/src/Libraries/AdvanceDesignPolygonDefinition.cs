/*
 * Wraps the list of 2D points for one polygon. The constructor stores the list as given, and the
 * list can still be replaced afterwards.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries
{
  public sealed class AdvanceDesignPolygonDefinition
  {
    public AdvanceDesignPolygonDefinition(IReadOnlyList<Point2D> points) => Points = points;

    public IReadOnlyList<Point2D> Points { get; set; }
  }
}
