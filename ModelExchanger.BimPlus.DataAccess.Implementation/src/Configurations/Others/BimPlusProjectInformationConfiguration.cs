/*
 * Declares how project information maps onto stored content, with every property set to
 * ShouldUpload(false). That leaves this configuration describing download only. Name, description
 * and timestamps map to the API object's attributes, and the other properties use content
 * attribute ids.
 */
using System;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Others
{
    public sealed class BimPlusProjectInformationConfiguration : BimPlusObjectConfiguration<BimPlusProjectInformation>
    {
        public BimPlusProjectInformationConfiguration()
        {
            ElementType(new Guid("8d27ae6d-3c9a-4201-8a4d-bf0225861788"));
            Type("Project");

            Property(project => project.Name).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.General.Name);
            Property(project => project.Description).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.General.Description);
            Property(project => project.Created).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.ObjectLog.Created);
            Property(project => project.Modified).ShouldUpload(false).ShouldMapWithBimPlusApiObjectProperty(x => x.Attributes.ObjectLog.Modified);

            // Guid.NewGuid() is evaluated once per construction of this configuration, so the
            // default is a single fixed Guid.
            Property(project => project.Id).ShouldUpload(false).HasContentAttributeId(MapperConstants.AdmId).HasDefaultValue(Guid.NewGuid());

            Property(project => project.ProjectKind).ShouldUpload(false).HasContentAttributeId(MapperConstants.ProjectKind);
            Property(project => project.ProjectType).ShouldUpload(false).HasContentAttributeId(MapperConstants.ProjectType);
            // ProjectStatus is excluded from download as well, so no direction carries it, yet it
            // keeps an attribute id. Location below is excluded the same way but has none.
            Property(project => project.ProjectStatus).ShouldUpload(false).ShouldDownload(false).HasContentAttributeId(MapperConstants.ProjectStatus);

            Property(project => project.ProjectNumber).ShouldUpload(false).HasContentAttributeId(MapperConstants.ProjectNumber);
            Property(project => project.Location).ShouldUpload(false).ShouldDownload(false);
            // Unlike in the model configuration, SystemOfUnits here has an attribute id and is
            // left open for download.
            Property(x => x.SystemOfUnits).ShouldUpload(false).HasContentAttributeId(MapperConstants.ProjectSystemOfUnits);
        }
    }
}
