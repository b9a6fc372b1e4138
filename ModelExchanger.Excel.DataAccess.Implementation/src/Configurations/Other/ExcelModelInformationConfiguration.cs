/*
 * Configures how ExcelModelInformation maps onto the worksheet named "Model", an information
 * worksheet placed at the ModelDescription slot of ExcelWorksheetEnum. The constructor registers
 * eighteen properties through the fluent Property(...) builder inherited from
 * ExcelObjectCommonConfiguration. Each property gets an Order position, and some also get a
 * header, a format or a minimum version. All setup runs in the constructor, so the mapping is
 * fixed once an instance exists.
 */
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Other
{
    public sealed class ExcelModelInformationConfiguration : ExcelObjectCommonConfiguration<ExcelModelInformation>
    {
        /// <summary>
        /// Positions passed to HasOrder. They start at 2 and run without gaps to 19, one per
        /// configured property, so a newly mapped property needs its own value here.
        /// </summary>
        private enum Order
        {
            Description = 2,
            Discipline = 3,
            LevelOfDetail = 4,
            Status = 5,
            Owner = 6,
            RevisionNumber = 7,
            Created = 8,
            LastUpdate = 9,
            SourceType = 10,
            SourceApplication = 11,
            SourceCompany = 12,
            GlobalCoordinateSystem = 13,
            LocalCoordinateSystem = 14,
            SystemOfUnits = 15,
            Version = 16,
            ModuleVersion = 17,
            IgnoredObjects = 18,
            IgnoredGroups = 19,
        }

        public ExcelModelInformationConfiguration()
        {
            HasWorksheetName("Model");
            HasWorksheetOrder(ExcelWorksheetEnum.ModelDescription);
            HasWorksheetType(ExcelWorksheetType.InformationWorksheet);

            Property(x => x.Description)
                    .HasOrder(Order.Description);

            Property(x => x.Discipline)
                    .HasOrder(Order.Discipline);

            Property(x => x.LevelOfDetail)
                   .HasOrder(Order.LevelOfDetail);

            Property(x => x.Status)
                 .HasOrder(Order.Status);

            Property(x => x.Owner)
                 .HasOrder(Order.Owner);

            Property(x => x.RevisionNumber)
                   .HasOrder(Order.RevisionNumber);

            // Date values use the .NET pattern of a four-digit year, a two-digit month and day,
            // then a 24-hour hour and minute. Seconds are not written.
            Property(x => x.Created)
                    .HasOrder(Order.Created)
                    .HasFormat("yyyy-MM-dd HH:mm");

            Property(x => x.LastUpdate)
                   .HasOrder(Order.LastUpdate)
                   .HasFormat("yyyy-MM-dd HH:mm");

            Property(x => x.SourceType)
                   .HasOrder(Order.SourceType);

            Property(x => x.SourceApplication)
                   .HasOrder(Order.SourceApplication);

            Property(x => x.SourceCompany)
                   .HasOrder(Order.SourceCompany);

            Property(x => x.GlobalCoordinateSystem)
                   .HasOrder(Order.GlobalCoordinateSystem);

            // Besides its custom header, this property is tied to version 1.0.5 through
            // IsVersionedFrom, as are IgnoredObjects and IgnoredGroups below. The remaining
            // properties carry no version.
            Property(x => x.LocalCoordinateSystem)
                   .HasOrder(Order.LocalCoordinateSystem)
                   .HasHeader("LCS of cross-section")
                   .IsVersionedFrom(new Version(1, 0, 5));

            Property(x => x.SystemOfUnits)
                   .HasOrder(Order.SystemOfUnits);

            // The header text differs from the property name, so the sheet shows "SAF Version"
            // rather than "Version" for this entry.
            Property(x => x.Version)
                    .HasOrder(Order.Version)
                    .HasHeader("SAF Version");

            Property(x => x.ModuleVersion)
                   .HasOrder(Order.ModuleVersion);

            Property(x => x.IgnoredObjects)
                   .HasOrder(Order.IgnoredObjects)
                   .IsVersionedFrom(new Version(1, 0, 5));

            Property(x => x.IgnoredGroups)
                   .HasOrder(Order.IgnoredGroups)
                   .IsVersionedFrom(new Version(1, 0, 5));
        }
    }
}
