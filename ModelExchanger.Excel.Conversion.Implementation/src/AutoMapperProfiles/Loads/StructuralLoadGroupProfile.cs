/*
 * Sets up AutoMapper conversion both ways between ExcelStructuralLoadGroup and
 * StructuralLoadGroup.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;
using AutoMapper.Extensions.EnumMapping;
using GarveNor.Extensions;
using AutoMapper.Configuration;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralLoadGroupProfile : Profile
    {
        public StructuralLoadGroupProfile()
        {
            // The extension is chained before ReverseMap, so it configures the
            // Excel-to-StructuralLoadGroup map; ReverseMap then adds the opposite direction.
            CreateMap<ExcelStructuralLoadGroup, StructuralLoadGroup>()
                     .AddDestinationItemToDictionary()
                      .ReverseMap();
        }
    }
}
