/*
 * Defines two-way AutoMapper maps between the analysis model's free point action and its BimPlus
 * counterpart. In both directions the load case is resolved by name through the mapping context's
 * reference lookup. The flexible load type is split into value and other-value fields, then
 * rejoined. The direction vector is packed into one member or unpacked into X, Y and Z through
 * helpers on the point action profile.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralPointActionFreeMappingProfile : Profile
    {
        public BimPlusStructuralPointActionFreeMappingProfile()
        {
            CreateMap<StructuralPointActionFree, BimPlusStructuralPointActionFree>()
                .ForMember(m => m.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
                    context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name)))
                .ForMember(x => x.Type, opt => opt.MapFrom(x => x.Type.Value))
                .ForMember(x => x.TypeOther, opt => opt.MapFrom(x => x.Type.ValueOther))
                .ForMember(dest => dest.DirectionVector, opt => opt.MapFrom(src => BimPlusStructuralPointActionMappingProfile.MapDirectionVector(src)))
                .ForMember(dest => dest.Value, opt => opt.Condition(src => (src.Direction != ModelExchanger.AnalysisDataModel.Enums.ActionDirection.Vector)));

            CreateMap<BimPlusStructuralPointActionFree, StructuralPointActionFree>()
                .ForMember(x => x.Type, opt => opt.MapFrom(x => new GarveNor.FlexibleEnum<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(x.Type, x.TypeOther)))
                .ForMember(m => m.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
                    context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName)))
                .ForMember(instance => instance.DirectionVectorX, opt => opt.MapFrom(src => BimPlusStructuralPointActionMappingProfile.MapDirectionVector(src.DirectionVector, 0)))
                .ForMember(instance => instance.DirectionVectorY, opt => opt.MapFrom(src => BimPlusStructuralPointActionMappingProfile.MapDirectionVector(src.DirectionVector, 1)))
                .ForMember(instance => instance.DirectionVectorZ, opt => opt.MapFrom(src => BimPlusStructuralPointActionMappingProfile.MapDirectionVector(src.DirectionVector, 2)));
        }
    }
}
