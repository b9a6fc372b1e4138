/*
 * Maps load groups in both directions. The load kind moves between a FlexibleEnum on the analysis
 * side and, on the BimPlus side, a nullable enum plus a free-text LoadOther field.
 */
using AutoMapper;
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralLoadGroupMappingProfile : Profile
    {
        public BimPlusStructuralLoadGroupMappingProfile()
        {
            CreateMap<StructuralLoadGroup, BimPlusStructuralLoadGroup>()
                .ForMember(x => x.Load, opt => opt.MapFrom(x => x.Load != null ? (Load?)x.Load.Value : null))
                .ForMember(x => x.LoadOther, opt => opt.MapFrom(x => x.Load.ValueOther))
                .ReverseMap()
                .ForMember(x => x.Load, opt => opt.MapFrom(x => !string.IsNullOrWhiteSpace(x.LoadOther) ? new FlexibleEnum<Load>(x.LoadOther) : x.Load != null ? (FlexibleEnum<Load>?)x.Load : null))
                // The reverse of LoadOther would build a Load (the first member) for a group without one.
                .ForPath(x => x.Load.ValueOther, opt => opt.Ignore());
        }
    }
}
