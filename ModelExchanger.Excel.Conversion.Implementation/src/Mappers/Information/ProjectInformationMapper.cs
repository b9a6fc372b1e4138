/*
 * Converts project information between the analysis model and its spreadsheet record in both
 * directions, field by field, with Id and Name passed to the analysis model constructor and every
 * other value set afterwards.
 */
using System;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Information
{
    /// <summary>
    /// As with model information, missing dates fall back to the local time when the import runs.
    /// </summary>
    public sealed class ProjectInformationMapper: ObjectMapperForTypeBase<ProjectInformation, ExcelProjectInformation>
    {
        /// <summary>
        /// Each missing date reads DateTime.Now on its own, so when both Created and LastUpdate are
        /// empty the two filled-in times can differ slightly.
        /// </summary>
        public override ProjectInformation MapToAdm(ExcelProjectInformation excelObject)
        {
            // Apart from the two dates, every field is copied as read from the sheet, with no
            // check or conversion.
            return new ProjectInformation(excelObject.Id, excelObject.Name)
            {
                Description = excelObject.Description,
                ProjectNumber = excelObject.ProjectNumber,
                Created = excelObject.Created ?? DateTime.Now,
                LastUpdate = excelObject.LastUpdate ?? DateTime.Now,
                ProjectType = excelObject.ProjectType,
                ProjectKind = excelObject.ProjectKind,
                BuildingType = excelObject.BuildingType,
                Status = excelObject.Status,
                Location = excelObject.Location
            };
        }

        /// <summary>
        /// Export is a direct field copy; no values are defaulted or converted.
        /// </summary>
        public override ExcelProjectInformation MapToExcel(ProjectInformation analysisObject)
        {
            // Each field that import reads is written back here, so every value set on import also
            // appears in the exported record.
            return new ExcelProjectInformation()
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Description = analysisObject.Description,
                ProjectNumber = analysisObject.ProjectNumber,
                Created = analysisObject.Created,
                LastUpdate = analysisObject.LastUpdate,
                ProjectType = analysisObject.ProjectType,
                ProjectKind = analysisObject.ProjectKind,
                BuildingType = analysisObject.BuildingType,
                Status = analysisObject.Status,
                Location = analysisObject.Location,
            };
        }
    }
}
