/*
 * Describes a cross-section outline as a type code and a flat array of numbers, which are turned
 * into 2D points read as pairs in centimetres.
 */
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using System.Collections.Generic;
using System;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes
{
  public sealed class AdvanceDesignCrossSectionDefinition : AdvanceDesignModuleObject
  {
    public string Type { get; set; }

    public double[] Parameters { get; set; }

    public int CoordinatesCount
    {
      get
      {
        // For type "F" the first parameter is skipped. For example, F with [1, 0, 0, 10, 0, 10, 5]
        // gives 6 coordinates at offset 1, which become the points (0,0), (10,0) and (10,5) cm.
        if (Type.Equals("F") && Parameters.Length > 0)
        {
          return Parameters.Length - 1;
        }

        return Parameters.Length;
      }
    }

    public IReadOnlyList<Point2D> GetPointsFromParameters()
    {
      var coordinatesList = new List<Point2D>();

      // An odd count throws before any point is made.
      if (CoordinatesCount % 2 != 0)
      {
        throw new ArgumentOutOfRangeException("Coordinate count is not a multiple of 2.");
      }

      var offset = Parameters.Length - CoordinatesCount;
      for (var i = 0; i + 1 < CoordinatesCount; i += 2)
      {
        var coordinate = new Point2D(Length.FromCentimeters(Parameters[offset + i]), Length.FromCentimeters(Parameters[offset + i + 1]));
        coordinatesList.Add(coordinate);
      }

      return coordinatesList;
    }
  }
}
