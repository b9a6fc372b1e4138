/*
 * Carries the workbook's model metadata row as settable strings, nullable dates and versions, with
 * the inherited row-number identifier. The constructor pre-fills the module's own product version
 * and a file version; both have public setters, so a reader can overwrite them afterwards.
 */
using System;
using System.Diagnostics;
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Models
{
    public sealed class ExcelModelInformation : ExcelObjectBase, IExcelInformationObject
    {
        public ExcelModelInformation()
        {
            var thisType = typeof(ExcelModelInformation);
            // Reads the version resource of the file this assembly was loaded from; a null
            // ProductVersion becomes the literal "Unknown".
            FileVersionInfo moduleInformation = FileVersionInfo.GetVersionInfo(thisType.Assembly.Location);

            ModuleVersion = moduleInformation?.ProductVersion ?? "Unknown";
            // Takes the final entry of ExcelConstants.SupportedSafVersions.
            Version = ExcelConstants.SupportedSafVersions.Last();
        }

        public string Description { get; set; }

        public string Discipline { get; set; }

        public string LevelOfDetail { get; set; }

        public string Status { get; set; }

        public string Owner { get; set; }

        public string RevisionNumber { get; set; }

        public DateTime? Created { get; set; }

        public DateTime? LastUpdate { get; set; }

        public string SourceType { get; set; }

        public string SourceApplication { get; set; }

        public string SourceCompany { get; set; }

        /// <summary>
        /// Defaults to an empty string rather than null, as IgnoredGroups does.
        /// </summary>
        public string IgnoredObjects { get; set; } = "";

        public string IgnoredGroups { get; set; } = "";

        public string GlobalCoordinateSystem { get; set; }

        public string LocalCoordinateSystem { get; set; }

        public string SystemOfUnits { get; set; }

        public Version Version { get; set; }

        public string ModuleVersion { get; set; }
    }
}
