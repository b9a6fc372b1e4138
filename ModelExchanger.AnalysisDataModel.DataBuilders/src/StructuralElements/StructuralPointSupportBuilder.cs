/*
 * Builds a StructuralPointSupport placed either in a node or on a curve member. WithNode and
 * WithMember set boundaryCondition and reset positioning. A node support is global and has no
 * position. A member support defaults to local coordinates at the relative midpoint measured from
 * the start. WithPositioning keeps exactly one of the relative and absolute positions.
 * CreateSupport picks the constructor from boundaryCondition and then copies the coordinate system
 * and positioning onto the model.
 */
using System;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public class StructuralPointSupportBuilder
    : BaseSupportBuilder<StructuralPointSupport, ForcePerLength?, RotationalStiffness?, StructuralPointSupportBuilder>
{
    /// <summary>
    /// Both hosts get defaults, but CreateSupport passes only the one chosen by boundaryCondition.
    /// </summary>
    private StructuralPointConnection node = StructuralPointConnectionBuilder.Create();
    private StructuralCurveMember member = StructuralCurveMemberBuilder.Create();
    private StructuralPointSupportType boundaryCondition;
    private CoordinateSystem coordinateSystem;
    /// <summary>
    /// These initial values, relative 0.0 from the start, are replaced by WithNode (all null) or by
    /// WithMember (relative 0.5).
    /// </summary>
    private Origin? origin = Origin.FromStart;
    private CoordinateDefinition? coordinateDefinition = CoordinateDefinition.Relative;
    private double? relativePositionX = 0.0;
    private Length? absolutePositionX = null;

    public StructuralPointSupportBuilder WithNode(StructuralPointConnection data)
    {
        node = data;
        boundaryCondition = StructuralPointSupportType.InNode;
        coordinateSystem = CoordinateSystem.Global;
        // A position along a member has no meaning for a node support, so all positioning fields
        // are nulled; a later WithPositioning call would set them again.
        coordinateDefinition = null;
        origin = null;
        relativePositionX = null;
        absolutePositionX = null;
        return this;
    }

    public StructuralPointSupportBuilder WithMember(StructuralCurveMember data)
    {
        member = data;
        boundaryCondition = StructuralPointSupportType.OnBeam;
        // This overrides any coordinate system or position set earlier, so custom values must be
        // applied after WithMember.
        return WithCoordinateSystem(CoordinateSystem.Local)
            .WithPositioning(Origin.FromStart, CoordinateDefinition.Relative, 0.5);
    }

    public StructuralPointSupportBuilder WithCoordinateSystem(CoordinateSystem value)
    {
        coordinateSystem = value;
        return this;
    }

    public StructuralPointSupportBuilder WithPositioning(Origin origin, CoordinateDefinition coordinateDefinition, double position)
    {
        // For example, (FromStart, Absolute, 3) stores 3 m and nulls the relative value; an
        // undefined definition throws here before origin or definition is changed.
        switch (coordinateDefinition)
        {
            case CoordinateDefinition.Relative:
                relativePositionX = position;
                absolutePositionX = null;
                break;
            case CoordinateDefinition.Absolute:
                relativePositionX = null;
                absolutePositionX = Length.FromMeters(position);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(coordinateDefinition), coordinateDefinition, null);
        }

        this.origin = origin;
        this.coordinateDefinition = coordinateDefinition;
        return this;
    }

    protected override string NamePrefix => "Sn";

    protected override StructuralPointSupport CreateSupport()
    {
        StructuralPointSupport model = null;
        // Any boundaryCondition other than InNode builds the support on the member.
        if (boundaryCondition == StructuralPointSupportType.InNode)
        {
            model = new StructuralPointSupport(Id, Name, node);
        }
        else
        {
            model = new StructuralPointSupport(Id, Name, member);
        }

        model.CoordinateSystem = coordinateSystem;
        model.Origin = origin;
        model.CoordinateDefinition = coordinateDefinition;
        model.RelativePositionX = relativePositionX;
        model.AbsolutePositionX = absolutePositionX;
        return model;
    }
}
