/*
 * Builds a StructuralEdgeConnection support attached to one of four hosts: a surface member edge,
 * a surface region edge, an opening edge, or an internal curve edge. Each host setter clears every
 * host reference, records the matching StructuralEdgeConnectionType in boundaryCondition and
 * adjusts the edge index. CreateSupport later switches on that type to pick the constructor.
 * Position is held either as relative fractions or as absolute lengths in meters, both set by
 * WithPosition. Coordinate system, origin, position and parent id are copied onto the model after
 * construction; Id and Name are inherited members.
 */
using System;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public sealed class StructuralEdgeConnectionBuilder
    : BaseSupportBuilder<StructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?, StructuralEdgeConnectionBuilder>
{
    /// <summary>
    /// Default hosts are created up front, but any host setter discards all four through
    /// ResetReferences before storing its own.
    /// </summary>
    private StructuralSurfaceMember member2D = StructuralSurfaceMemberBuilder.Create();
    /// <summary>
    /// Index of the edge on the host; -1 is the value used for an internal edge, whose constructor
    /// takes no index.
    /// </summary>
    private int edge;
    /// <summary>
    /// Relative defaults span the whole edge from 0 to 1; the absolute pair stays null until
    /// WithPosition is given a non-relative definition.
    /// </summary>
    private double? relativeStart = 0.0;
    private double? relativeEnd = 1.0;
    private Enums.CoordinateSystem coordinateSystem;
    private CoordinateDefinition coordinateDefinition;
    private Origin origin;
    private StructuralSurfaceMemberRegion region = StructuralSurfaceMemberRegionBuilder.Create();
    private Length? absoluteStart = null;
    private Length? absoluteEnd = null;
    private StructuralSurfaceMemberOpening opening = StructuralSurfaceMemberOpeningBuilder.Create();
    private StructuralCurveEdge internalEdge = StructuralCurveEdgeBuilder.Create();
    private Guid? parentId;
    private StructuralEdgeConnectionType boundaryCondition;

    /// <summary>
    /// Leaves only the host set by the latest host setter non-null; CreateSupport reads only the
    /// field that matches boundaryCondition.
    /// </summary>
    private void ResetReferences()
    {
        member2D = null;
        region = null;
        opening = null;
        internalEdge = null;
    }

    public StructuralEdgeConnectionBuilder WithMember2D(StructuralSurfaceMember data)
    {
        ResetReferences();
        boundaryCondition = StructuralEdgeConnectionType.OnEdge;
        member2D = data;
        // Turns the -1 left by an earlier WithInternalEdge back into 0 and keeps any other index;
        // for example, WithEdge(2) followed by WithMember2D keeps 2, while WithInternalEdge
        // followed by WithMember2D gives 0.
        edge = edge == -1 ? 0 : edge;
        return this;
    }

    public StructuralEdgeConnectionBuilder WithMember2DRegion(StructuralSurfaceMemberRegion data)
    {
        ResetReferences();
        boundaryCondition = StructuralEdgeConnectionType.OnSubregionEdge;
        region = data;
        edge = edge == -1 ? 0 : edge;
        return this;
    }

    public StructuralEdgeConnectionBuilder WithMember2DOpening(StructuralSurfaceMemberOpening data)
    {
        ResetReferences();
        boundaryCondition = StructuralEdgeConnectionType.OnOpeningEdge;
        opening = data;
        edge = edge == -1 ? 0 : edge;
        return this;
    }

    public StructuralEdgeConnectionBuilder WithInternalEdge(StructuralCurveEdge data)
    {
        ResetReferences();
        boundaryCondition = StructuralEdgeConnectionType.OnInternalEdge;
        internalEdge = data;
        // Calling WithEdge afterwards can overwrite this -1, but the internal-edge constructor
        // never receives the index.
        edge = -1;
        return this;
    }

    public StructuralEdgeConnectionBuilder WithEdge(int data)
    {
        edge = data;
        return this;
    }

    /// <summary>
    /// The start and end values mean fractions for Relative and meters otherwise;
    /// allowInvalidValues keeps the other representation's previous values, so the model can carry
    /// both.
    /// </summary>
    public StructuralEdgeConnectionBuilder WithPosition(
        CoordinateDefinition definition,
        Origin origin,
        double start,
        double end,
        bool allowInvalidValues = false)
    {
        coordinateDefinition = definition;
        this.origin = origin;
        if (definition == CoordinateDefinition.Relative)
        {
            relativeStart = start;
            relativeEnd = end;
            if (!allowInvalidValues)
            {
                absoluteStart = null;
                absoluteEnd = null;
            }
        }
        else
        {
            // Any definition other than Relative takes this branch; for example, (Absolute, 0.5,
            // 2.0) stores 0.5 m and 2 m and nulls the relative pair.
            if (!allowInvalidValues)
            {
                relativeStart = null;
                relativeEnd = null;
            }

            absoluteStart = Length.FromMeters(start);
            absoluteEnd = Length.FromMeters(end);
        }

        return this;
    }

    public StructuralEdgeConnectionBuilder WithCoordinateSystem(Enums.CoordinateSystem value)
    {
        coordinateSystem = value;
        return this;
    }

    public StructuralEdgeConnectionBuilder WithParentId(Guid? value)
    {
        parentId = value;
        return this;
    }

    #region Base class implementation

    protected override string NamePrefix => "Sle";

    protected override StructuralEdgeConnection CreateSupport()
    {
        // Internal edges use the constructor without an edge index; a type outside the four
        // handled cases throws ArgumentOutOfRangeException.
        StructuralEdgeConnection model = boundaryCondition switch
        {
            StructuralEdgeConnectionType.OnEdge => new StructuralEdgeConnection(Id, Name, member2D, edge),
            StructuralEdgeConnectionType.OnOpeningEdge => new StructuralEdgeConnection(Id, Name, opening, edge),
            StructuralEdgeConnectionType.OnSubregionEdge => new StructuralEdgeConnection(Id, Name, region, edge),
            StructuralEdgeConnectionType.OnInternalEdge => new StructuralEdgeConnection(Id, Name, internalEdge),
            _ => throw new ArgumentOutOfRangeException()
        };
        // These are assigned after construction exactly as the builder holds them, including a
        // relative and an absolute pair that were both kept through allowInvalidValues.
        model.CoordinateSystem = coordinateSystem;
        model.CoordinateDefinition = coordinateDefinition;
        model.Origin = origin;
        model.StartPointRelative = relativeStart;
        model.EndPointRelative = relativeEnd;
        model.StartPointAbsolute = absoluteStart;
        model.EndPointAbsolute = absoluteEnd;
        model.ParentId = parentId;
        return model;
    }

    #endregion
}
