/*
 * Maps structural member connections to spreadsheet rows and back, relying only on AutoMapper's
 * default name-based member matching, with no custom rules.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class RelConnectsStructuralMemberProfile : Profile
    {
        public RelConnectsStructuralMemberProfile()
        {
            CreateMap<RelConnectsStructuralMember, ExcelRelConnectsStructuralMember>()
                .ReverseMap();
        }
    }
}
