/*
 * Configures the mapping of a free surface action onto bimplus content attributes. Unlike the
 * member-bound surface action, it maps no 2D member and is placed by its own coordinates and
 * edges. The constructor names the load case as its only dependency and its only relation. It sets
 * the element type GUID and type name and binds each property to an attribute id from
 * MapperConstants.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.Shared.Models.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralSurfaceActionFreeConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceActionFree>
    {
        public BimPlusStructuralSurfaceActionFreeConfiguration()
        {
            this.DependsOn(typeof(BimPlusStructuralLoadCase));
            ElementType(new Guid("B591346B-1B8C-40A0-904B-0D07F603A8D9"));
            Type("StructuralSurfaceActionFree");
            Property(surfaceActionFree => surfaceActionFree.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);
            // The X, Y and Z coordinates are stored as three separate attributes rather than as
            // one point attribute.
            Property(surfaceActionFree => surfaceActionFree.CoordinatesX).HasContentAttributeId(MapperConstants.CoordinateXm);
            Property(surfaceActionFree => surfaceActionFree.CoordinatesY).HasContentAttributeId(MapperConstants.CoordinateYm);
            Property(surfaceActionFree => surfaceActionFree.CoordinatesZ).HasContentAttributeId(MapperConstants.CoordinateZm);
            Property(surfaceActionFree => surfaceActionFree.Direction).HasContentAttributeId(MapperConstants.ActionDirection);
            Property(surfaceActionFree => surfaceActionFree.Distribution).HasContentAttributeId(MapperConstants.SurfaceDistribution);
            Property(surfaceActionFree => surfaceActionFree.LoadCaseName).HasContentAttributeId(MapperConstants.LoadCase);
            // As in the member-bound action, load case details are read through LoadCase and
            // flagged ShouldDownload(false); only LoadCaseName is mapped without that flag.
            Property(surfaceActionFree => surfaceActionFree.LoadCase.Description).HasContentAttributeId(MapperConstants.Description).ShouldDownload(false);
            Property(surfaceActionFree => surfaceActionFree.LoadCase.ActionType).HasContentAttributeId(MapperConstants.ActionType).ShouldDownload(false);
            Property(surfaceActionFree => surfaceActionFree.LoadCase.LoadGroupName).HasContentAttributeId(MapperConstants.LoadGroup).ShouldDownload(false);
            Property(surfaceActionFree => surfaceActionFree.LoadCase.LoadType).HasContentAttributeId(MapperConstants.LoadType).ShouldDownload(false);
            Property(surfaceActionFree => surfaceActionFree.Location).HasContentAttributeId(MapperConstants.Location);
            Property(surfaceActionFree => surfaceActionFree.Type).HasContentAttributeId(MapperConstants.ActionLoadType);
            Property(surfaceActionFree => surfaceActionFree.TypeOther).HasContentAttributeId(MapperConstants.OtherActionLoadType);
            // Validity is kept as one setting plus a from bound and a to bound, each in its own
            // attribute.
            Property(surfaceActionFree => surfaceActionFree.Validity).HasContentAttributeId(MapperConstants.Validity);
            Property(surfaceActionFree => surfaceActionFree.ValidityFrom).HasContentAttributeId(MapperConstants.ValidityFrom);
            Property(surfaceActionFree => surfaceActionFree.ValidityTo).HasContentAttributeId(MapperConstants.ValidityTo);
            // Q uses its own Q attribute id rather than the PressureValue id that the member-bound
            // surface action maps its Value to.
            Property(surfaceActionFree => surfaceActionFree.Q).HasContentAttributeId(MapperConstants.Q);
            // Edges is mapped directly here, whereas the distribution configuration maps an
            // EdgesString property to the same Edges attribute id.
            Property(surfaceActionFree => surfaceActionFree.Edges).HasContentAttributeId(MapperConstants.Edges);

            //Rel
            Property(surfaceActionFree => surfaceActionFree.LoadCase).HasRelation("RelAssignsToGroup");
        }
    }
}
