/*
 * Splits a flat list of lengths into 3D coordinates, reading each consecutive run of three values
 * as X, Y and Z; the surface member passes its polygon's coordinate array through here.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models
{
  public static class AdvanceDesignCoordinateConverter
  {
    public static IReadOnlyList<AdvanceDesignCoordinate> ToAdvanceDesignCoordinates(IReadOnlyList<Length> coordinates)
    {
      if (coordinates.Count % 3 != 0)
      {
        throw new ArgumentOutOfRangeException("Coordinate count is not a multiple of 3.");
      }

      var coordinatesList = new List<AdvanceDesignCoordinate>();

      // Example: six lengths give two coordinates, built from indices 0–2 and 3–5. An empty list
      // gives an empty result.
      for (var i = 0; i + 2 < coordinates.Count; i += 3)
      {
        var coordinate = new AdvanceDesignCoordinate(coordinates[i], coordinates[i + 1], coordinates[i + 2]);
        coordinatesList.Add(coordinate);
      }

      return coordinatesList;
    }
  }
}
