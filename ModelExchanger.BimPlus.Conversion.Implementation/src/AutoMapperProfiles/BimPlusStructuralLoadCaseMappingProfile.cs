/*
 * Maps load cases in both directions between the BimPlus and analysis models. The load group is
 * not mapped as a nested object. Instead, the context's GetReferenceObject is called with the
 * group's name, so a case points at a group object handled elsewhere in the mapping run.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralLoadCaseMappingProfile : Profile
    {
        public BimPlusStructuralLoadCaseMappingProfile()
        {
            // The forward direction reads the flat LoadGroupName. The reverse direction reads the
            // Name of the attached group object.
            CreateMap<BimPlusStructuralLoadCase, StructuralLoadCase>()
                .ForMember(x => x.LoadGroup, opt => opt.MapFrom((source, d, m, context) => context.GetReferenceObject<StructuralLoadGroup>(source.LoadGroupName)))
                .ReverseMap()
                .ForMember(x => x.LoadGroup, opt => opt.MapFrom((source, d, m, context) => context.GetReferenceObject<BimPlusStructuralLoadGroup>(source.LoadGroup.Name)));
        }
    }
}
