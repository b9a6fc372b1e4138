/*
 * Builds a StructuralSurfaceConnection that links a surface member to subsoil, optionally limited
 * to one region of the surface. The member and subsoil start as freshly built defaults, and the
 * region starts as null. CreateModel picks the constructor according to whether a region is set,
 * and assigns ParentId in both cases.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;

public class StructuralSurfaceConnectionBuilder : BuilderBase<StructuralSurfaceConnection, StructuralSurfaceConnectionBuilder>
{
    private StructuralSurfaceMember _member2d = StructuralSurfaceMemberBuilder.Create();
    private Subsoil _subsoil = SubsoilBuilder.Create();
    /// <summary>
    /// Stays null unless WithRegion is called; passing null to WithRegion returns the builder to
    /// the whole-surface constructor.
    /// </summary>
    private StructuralSurfaceMemberRegion _region;
    private Guid? parentId;

    protected override string NamePrefix => "SS";

    protected override StructuralSurfaceConnection CreateModel()
    {
        // With no region, the connection covers the whole member; otherwise the region constructor
        // receives both the member and the region.
        if (_region == null)
        {
            return new StructuralSurfaceConnection(Id, Name, _member2d, _subsoil) { ParentId = parentId };
        }

        return new StructuralSurfaceConnection(Id, Name, _member2d, _region, _subsoil)
        { ParentId = parentId };
    }

    public StructuralSurfaceConnectionBuilder WithSubsoil(Subsoil subsoil)
    {
        _subsoil = subsoil;
        return this;
    }

    public StructuralSurfaceConnectionBuilder WithSurface(StructuralSurfaceMember value)
    {
        _member2d = value;
        return this;
    }

    public StructuralSurfaceConnectionBuilder WithRegion(StructuralSurfaceMemberRegion value)
    {
        _region = value;
        return this;
    }

    public StructuralSurfaceConnectionBuilder WithParentId(Guid? value)
    {
        parentId = value;
        return this;
    }
}
