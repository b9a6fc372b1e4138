/*
 * Declares how model information maps onto stored content. Name, description, log timestamps and
 * revision map to properties of the API object's attributes, and the rest use content attribute
 * ids. It names the project information type as a dependency. Per-property flags restrict
 * direction: timestamps and revision are kept out of upload, Discipline out of download, and
 * SystemOfUnits out of both.
 */
using System;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Others
{
    public sealed class BimPlusModelInformationConfiguration : BimPlusObjectConfiguration<BimPlusModelInformation>
    {
        public BimPlusModelInformationConfiguration()
        {
            ElementType(new Guid("d55baf95-10fe-456e-a6de-13ac32614770"));
            Type("Model");

            DependsOn(typeof(BimPlusProjectInformation));

            // Guid.NewGuid() runs once, when this constructor runs. The default passed to
            // HasDefaultValue is therefore one fixed Guid for this configuration instance, not a
            // new one per object.
            Property(x => x.Id).HasContentAttributeId(MapperConstants.AdmId).HasDefaultValue(Guid.NewGuid());
            // Name and Description map to the API object's General attributes rather than to a
            // content attribute id.
            Property(x => x.Name).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.General.Name);
            Property(x => x.Description).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.General.Description);
            // Created, Modified and RevisionNumber come from the API object's log and general
            // attributes and are excluded from upload.
            Property(x => x.Created).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.ObjectLog.Created);
            Property(x => x.Modified).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.ObjectLog.Modified);
            Property(x => x.RevisionNumber).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.General.Revision);
            // Discipline is the only property in this configuration excluded from download alone.
            Property(x => x.Discipline).ShouldDownload(false).HasContentAttributeId(MapperConstants.ModelDiscipline);
            Property(x => x.LevelOfDetail).HasContentAttributeId(MapperConstants.ModelLevelOfDetail);
            Property(x => x.Status).HasContentAttributeId(MapperConstants.ModelStatus);
            Property(x => x.SourceType).HasContentAttributeId(MapperConstants.ModelSourceType);
            Property(x => x.SourceApplication).HasContentAttributeId(MapperConstants.ModelSourceApplication);
            Property(x => x.SourceCompany).HasContentAttributeId(MapperConstants.ModelSourceCompany);
            Property(x => x.GlobalCoordinateSystem).HasContentAttributeId(MapperConstants.ModelGlobalCoordinateSystem);
            Property(x => x.LocalCoordinateSystem).HasContentAttributeId(MapperConstants.ModelLocalCoordinateSystem);
            Property(x => x.IgnoredGroups).HasContentAttributeId(MapperConstants.ModelIgnoredGroups);
            Property(x => x.IgnoredObjects).HasContentAttributeId(MapperConstants.ModelIgnoredObjects);
            // SystemOfUnits is excluded from both upload and download and has no attribute id, so
            // this configuration declares no transfer for it.
            Property(x => x.SystemOfUnits).ShouldUpload(false).ShouldDownload(false);
            Property(x => x.NationalCode).HasContentAttributeId(MapperConstants.NationalCode);
        }
    }
}
