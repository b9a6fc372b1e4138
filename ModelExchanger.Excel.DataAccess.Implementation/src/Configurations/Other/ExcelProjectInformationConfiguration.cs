/*
 * Configures how ExcelProjectInformation maps onto the "Project" information worksheet, placed at
 * the ModelData slot of ExcelWorksheetEnum. The constructor registers nine properties through the
 * inherited Property(...) builder, each with an Order position. Three of them also get a custom
 * header or a date format.
 */
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Other
{
    public sealed class ExcelProjectInformationConfiguration : ExcelObjectCommonConfiguration<ExcelProjectInformation>
    {
        /// <summary>
        /// Positions for HasOrder, consecutive from 2 to 10. Unlike the model sheet, Created and
        /// LastUpdate come right after the project number here.
        /// </summary>
        private enum Order
        {
            Description = 2,
            ProjectNumber = 3,
            Created = 4,
            LastUpdate = 5,
            ProjectType = 6,
            ProjectKind = 7,
            BuildingType = 8,
            Status = 9,
            Location = 10,
        }

        public ExcelProjectInformationConfiguration()
        {
            HasWorksheetName("Project");
            HasWorksheetOrder(ExcelWorksheetEnum.ModelData);
            HasWorksheetType(ExcelWorksheetType.InformationWorksheet);

            Property(x => x.Description)
                    .HasOrder(Order.Description);

            // The header "Project nr" replaces the property name for this entry.
            Property(x => x.ProjectNumber)
                    .HasOrder(Order.ProjectNumber)
                    .HasHeader("Project nr");

            Property(x => x.Created)
                    .HasOrder(Order.Created)
                    .HasFormat("yyyy-MM-dd HH:mm");

            Property(x => x.LastUpdate)
                   .HasOrder(Order.LastUpdate)
                   .HasFormat("yyyy-MM-dd HH:mm");

            Property(x => x.ProjectType)
                   .HasOrder(Order.ProjectType);

            Property(x => x.ProjectKind)
                   .HasOrder(Order.ProjectKind);

            Property(x => x.BuildingType)
                   .HasOrder(Order.BuildingType);

            Property(x => x.Status)
                   .HasOrder(Order.Status);

            Property(x => x.Location)
                   .HasOrder(Order.Location);

        }
    }
}
