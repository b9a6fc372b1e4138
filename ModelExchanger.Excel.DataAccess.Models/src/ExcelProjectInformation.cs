/*
 * Holds a project metadata row as settable strings and nullable dates. Its identifier is the
 * inherited "Row #n" form, and it declares the same information-object interface as
 * ExcelModelInformation.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Models
{
    public sealed class ExcelProjectInformation : ExcelObjectBase, IExcelInformationObject
    {
        public ExcelProjectInformation()
        {
        }

        public string Description { get; set; }

        public string ProjectNumber { get; set; }

        public DateTime? Created { get; set; }

        public DateTime? LastUpdate { get; set; }

        public string ProjectType { get; set; }

        public string ProjectKind { get; set; }

        public string BuildingType { get; set; }

        public string Status { get; set; }

        public string Location { get; set; }
    }
}
