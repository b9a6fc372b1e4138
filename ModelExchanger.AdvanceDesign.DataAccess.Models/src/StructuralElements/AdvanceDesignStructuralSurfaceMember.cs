/*
 * Joins a 3D polygon, a planar element and a system into one surface member, named from the
 * element's custom name and name. Coordinates come from splitting the polygon's flat length array
 * into points. The local X direction is the vector from the last of those points to the first.
 * Thickness, eccentricity and layer are read from the element and the system, while alignment,
 * shape and behaviour are fixed.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements
{
  public sealed class AdvanceDesignStructuralSurfaceMember : AdvanceDesignObjectBase, IHasAdvanceDesignCoordinates
  {
    public AdvanceDesignStructuralSurfaceMember() { }

    public AdvanceDesignStructuralSurfaceMember(AdvanceDesign3DPolygon polygon, AdvanceDesignPlanarElement planarElement, AdvanceDesignSystem system)
    {
      Polygon = Guard.IsNotNull(polygon, nameof(polygon));
      PlanarElement = Guard.IsNotNull(planarElement, nameof(planarElement));
      System = Guard.IsNotNull(system, nameof(system));
      Name = $"{PlanarElement.CustomName}_{PlanarElement.Name}";
    }

    public AdvanceDesign3DPolygon Polygon { get; set; }
    public AdvanceDesignPlanarElement PlanarElement { get; set; }
    public AdvanceDesignSystem System { get; set; }

    public MemberThickness<StructuralPointConnection> Thickness
    {
      get
      {
        return new MemberThickness<StructuralPointConnection>(PlanarElement.Thickness);
      }
    }
    public Member2DAlignment Alignment => Member2DAlignment.Centre;
    public string Layer => System.SystemName;

    public LCSAdjustment<Member2DLCSType> LCSAdjustment
    {
      get
      {
        var lcsVector = GetLCSVector();

        return new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector)
          {
            X = lcsVector.X,
            Y = lcsVector.Y,
            Z = lcsVector.Z 
          };
      }
    }

    private AdvanceDesignCoordinate GetLCSVector()
    {
      // For example, points (0,0,0), (4,0,0) and (4,3,0) give first minus last = (-4,-3,0). An
      // empty polygon makes First throw, and a length count that is not a multiple of three throws
      // in the converter before this.
      var coordinates = GetCoordinates();
      return coordinates.First() - coordinates.Last();
    }

    public UnitsNet.Length EccentricityEz => PlanarElement.Offset;
    public Member2DShape Shape => Member2DShape.Undefined;
    public Member2DBehaviour Behaviour => Member2DBehaviour.LongTerm;

    public IReadOnlyList<AdvanceDesignCoordinate> GetCoordinates() =>
      AdvanceDesignCoordinateConverter.ToAdvanceDesignCoordinates(Polygon.Coordinates);

    public bool ImportCoordinates => true;
  }
}
