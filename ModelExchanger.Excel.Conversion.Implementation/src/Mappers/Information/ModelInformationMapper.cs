using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Shared.Implementation.Parsers;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Information
{
    public sealed class ModelInformationMapper: ObjectMapperForTypeBase<ModelInformation, ExcelModelInformation>
    {
        private readonly IEnumMapper enumMapper;

        public ModelInformationMapper(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Missing Created or LastUpdate become the local time of the import, so two imports of the
        /// same sheet can differ. The coordinate systems and units are read through the enum mapper
        /// and throw if empty; the sheet has no national code, so NationalCode keeps its default.
        /// </summary>
        public override ModelInformation MapToAdm(ExcelModelInformation excelObject)
        {
            return new ModelInformation(excelObject.Id, excelObject.Name)
            {
                Discipline = excelObject.Discipline,
                Status = excelObject.Status,
                LevelOfDetail = excelObject.LevelOfDetail,
                Description = excelObject.Description,
                Owner = excelObject.Owner,
                RevisionNumber = excelObject.RevisionNumber,
                Created = excelObject.Created ?? DateTime.Now,
                LastUpdate = excelObject.LastUpdate ?? DateTime.Now,
                SourceType = excelObject.SourceType,
                SourceApplication = excelObject.SourceApplication,
                SourceCompany = excelObject.SourceCompany,
                GlobalCoordinateSystem = enumMapper.StringToEnum<GlobalCoordinateSystem?>(excelObject.GlobalCoordinateSystem).Value,
                LocalCoordinateSystem = enumMapper.StringToEnum<LocalCoordinateSystem?>(excelObject.LocalCoordinateSystem).Value,
                SystemOfUnits = enumMapper.StringToEnum<SystemOfUnits?>(excelObject.SystemOfUnits).Value,
                IgnoredObjects = excelObject.IgnoredObjects != null ? new HashSet<IgnoredObject>(StringArrayParser.ParseString(excelObject.IgnoredObjects, ';').Select(enumMapper.StringToEnum<IgnoredObject>)): new HashSet<IgnoredObject>(),
                IgnoredGroups = excelObject.IgnoredGroups != null ? new HashSet<IgnoredGroups>(StringArrayParser.ParseString(excelObject.IgnoredGroups, ';').Select(enumMapper.StringToEnum<IgnoredGroups>)): new HashSet<IgnoredGroups>()
            };
        }

        /// <summary>
        /// Export writes both dates as they are, with no fallback. Ignore sets are written as their
        /// texts joined by ';', since the spreadsheet holds each set in one cell.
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
                GlobalCoordinateSystem = enumMapper.EnumToString(analysisObject.GlobalCoordinateSystem),
                LocalCoordinateSystem = enumMapper.EnumToString(analysisObject.LocalCoordinateSystem),
                SystemOfUnits = enumMapper.EnumToString(analysisObject.SystemOfUnits),
                IgnoredObjects = string.Join(";", analysisObject.IgnoredObjects.Select(enumMapper.EnumToString)),
                IgnoredGroups = string.Join(";", analysisObject.IgnoredGroups.Select(enumMapper.EnumToString)),
            };
        }
    }
}
