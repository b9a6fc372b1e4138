/*
 * Joins a segment, a linear element, an offset, an optional orientation node and a system into one
 * curve member, named from the element's custom name and name. It derives the local axis
 * adjustment, both eccentricities, the layer and the length from those parts. Its coordinates are
 * the segment's two end points. The parameterless constructor leaves every part null, so the
 * derived members need the parts assigned before they are read.
 */
using System.Collections.Generic;
using System;
using GarveNor.CodeContracts;
using UnitsNet;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements
{
  public sealed class AdvanceDesignStructuralCurveMember : AdvanceDesignObjectBase, IHasAdvanceDesignCoordinates
  {
    public AdvanceDesignStructuralCurveMember() { }

    /// <summary>
    /// With no node, LCSAdjustment falls back to the default vector direction.
    /// </summary>
    public AdvanceDesignStructuralCurveMember(AdvanceDesign3DSegment segment, AdvanceDesignLinearElement linearElement, AdvanceDesignLinearElementOffset offset, AdvanceDesignSystem system)
    : this(segment, linearElement, offset, null, system) { }

    public AdvanceDesignStructuralCurveMember(AdvanceDesign3DSegment segment, AdvanceDesignLinearElement linearElement, AdvanceDesignLinearElementOffset offset, AdvanceDesignNode node,
    AdvanceDesignSystem system)
    {
      Segment = Guard.IsNotNull(segment, nameof(segment));
      LinearElement = Guard.IsNotNull(linearElement, nameof(linearElement));
      Offset = Guard.IsNotNull(offset, nameof(offset));
      Node = node;
      System = Guard.IsNotNull(system, nameof(system));
      // For example, custom name "Beam" and name "L12" give "Beam_L12".
      Name = $"{LinearElement.CustomName}_{LinearElement.Name}";
    }
    public AdvanceDesign3DSegment Segment { get; set; }
    public AdvanceDesignLinearElement LinearElement { get; set; }
    public AdvanceDesignLinearElementOffset Offset { get; set; }
    public AdvanceDesignNode Node { get; set; }
    public AdvanceDesignSystem System { get; set; }

    LCSAdjustment<CurveLCSType> DefaultLCSAdjustment => new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorZ)
    {
      X = Length.FromMeters(0),
      Y = Length.FromMeters(0),
      Z = Length.FromMeters(1),
      Rotation = LinearElement.Rotation
    };

    /// <summary>
    /// With a node, the node's coordinates become a PointZ reference. Without one, a fixed vector
    /// (0, 0, 1) m is used as VectorZ. Both cases keep the element's rotation.
    /// </summary>
    public LCSAdjustment<CurveLCSType> LCSAdjustment
      => Node is null
      ? DefaultLCSAdjustment
      : new LCSAdjustment<CurveLCSType>(CurveLCSType.PointZ)
      {
        X = Node.CoordinateX,
        Y = Node.CoordinateY,
        Z = Node.CoordinateZ,
        Rotation = LinearElement.Rotation
      };

    public Length EccentricityEy
    {
      get
      {
        // A Calculation of 0 yields zero eccentricity. Otherwise the end offset with the larger
        // magnitude wins, and a tie goes to the second end. For example, Y1 -0.2 m and Y2 0.1 m
        // give -0.2 m.
        if (Offset.Calculation == default)
          return Length.Zero;

        if (Math.Abs(Offset.OffsetY1.Value) > Math.Abs(Offset.OffsetY2.Value))
          return Offset.OffsetY1;

        return Offset.OffsetY2;
      }
    }

    /// <summary>
    /// Applies the same rule as EccentricityEy to the Z offsets.
    /// </summary>
    public Length EccentricityEz
    {
      get
      {
        if (Offset.Calculation == default)
          return Length.Zero;

        if (Math.Abs(Offset.OffsetZ1.Value) > Math.Abs(Offset.OffsetZ2.Value))
          return Offset.OffsetZ1;

        return Offset.OffsetZ2;
      }
    }

    public string Layer => System.SystemName;
    public Length Length => Segment.Length;

    public IReadOnlyList<AdvanceDesignCoordinate> GetCoordinates()
      => new List<AdvanceDesignCoordinate>() { Segment.GetCoordinate1(), Segment.GetCoordinate2() };

    public bool ImportCoordinates => true;
  }
}
