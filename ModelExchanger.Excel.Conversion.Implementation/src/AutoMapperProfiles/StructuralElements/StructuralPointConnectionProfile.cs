/*
 * Maps structural point connections to and from their Excel rows by matching member names, with no
 * rules for single members.
 */
using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.StructuralElements;

using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralPointConnectionProfile : Profile
    {
        public StructuralPointConnectionProfile()
        {
            // The extension call comes after ReverseMap, so it applies only to the Excel-to-model
            // map.
            CreateMap<StructuralPointConnection, ExcelStructuralPointConnection>()
                .ReverseMap()
                .AddDestinationItemToDictionary<ExcelStructuralPointConnection,StructuralPointConnection>();
        }
    }
}
