using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Information
{
    public sealed class ModelInformationMapper: ObjectMapperForTypeBase<ModelInformation, ExcelModelInformation>
    {
        /// <summary>
        /// Missing Created or LastUpdate become the local time of the import, so two imports of the
        /// same sheet can differ. NationalCode and the coordinate systems and units are unwrapped
        /// with Value and throw if empty.
        /// </summary>
        public override ModelInformation MapToAdm(ExcelModelInformation excelObject)
        {
            return new ModelInformation(excelObject.Id, excelObject.Name)
            {
                Discipline = excelObject.Discipline,
                Status = excelObject.Status,
                LevelOfDetail = excelObject.LevelOfDetail,
                NationalCode = excelObject.NationalCode.Value,
                Description = excelObject.Description,
                Owner = excelObject.Owner,
                RevisionNumber = excelObject.RevisionNumber,
                Created = excelObject.Created ?? DateTime.Now,
                LastUpdate = excelObject.LastUpdate ?? DateTime.Now,
                SourceType = excelObject.SourceType,
                SourceApplication = excelObject.SourceApplication,
                SourceCompany = excelObject.SourceCompany,
                GlobalCoordinateSystem = excelObject.GlobalCoordinateSystem.Value,
                LocalCoordinateSystem = excelObject.LocalCoordinateSystem.Value,
                SystemOfUnits = excelObject.SystemOfUnits.Value,
                IgnoredObjects = excelObject.IgnoredObjects != null ? new HashSet<IgnoredObject>(excelObject.IgnoredObjects.Cast<IgnoredObject>()): new HashSet<IgnoredObject>(),
                IgnoredGroups = excelObject.IgnoredGroups != null ? new HashSet<IgnoredGroups>(excelObject.IgnoredGroups.Cast<IgnoredGroups>()): new HashSet<IgnoredGroups>()
            };
        }

        /// <summary>
        /// Export writes both dates as they are, with no fallback. Ignore sets are cast value by
        /// value to the spreadsheet enums and then to nullable, since the spreadsheet model holds
        /// nullable entries.
        /// </summary>
        public override ExcelModelInformation MapToExcel(ModelInformation analysisObject)
        {
            return new ExcelModelInformation()
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Description = analysisObject.Description,
                Discipline = analysisObject.Discipline,
                LevelOfDetail = analysisObject.LevelOfDetail,
                Status = analysisObject.Status,
                Owner = analysisObject.Owner,
                RevisionNumber = analysisObject.RevisionNumber,
                Created = analysisObject.Created,
                LastUpdate = analysisObject.LastUpdate,
                SourceType = analysisObject.SourceType,
                SourceApplication = analysisObject.SourceApplication,
                SourceCompany = analysisObject.SourceCompany,
                GlobalCoordinateSystem = analysisObject.GlobalCoordinateSystem,
                LocalCoordinateSystem = analysisObject.LocalCoordinateSystem,
                SystemOfUnits = analysisObject.SystemOfUnits,
                NationalCode = analysisObject.NationalCode,
                IgnoredObjects = analysisObject.IgnoredObjects.Cast<ExcelIgnoredObject>().Cast<ExcelIgnoredObject?>().ToArray(),
                IgnoredGroups = analysisObject.IgnoredGroups.Cast<ExcelIgnoredGroups>().Cast<ExcelIgnoredGroups?>().ToArray(),
            };
        }
    }
}
