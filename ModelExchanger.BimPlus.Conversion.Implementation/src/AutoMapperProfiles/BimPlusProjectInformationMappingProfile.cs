/*
 * Sets up AutoMapper maps between the BimPlus project information model and the analysis model's
 * ProjectInformation. The forward map turns the kind, type and status enums into spaced text,
 * takes LastUpdate from Modified, leaves BuildingType unset, and records each source object in a
 * reference dictionary. The reverse map yields null.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusProjectInformationMappingProfile : Profile
    {
        public BimPlusProjectInformationMappingProfile()
        {
            CreateMap<BimPlusProjectInformation, ProjectInformation>()
                .ForMember(m => m.ProjectKind, opt =>
                {
                    opt.MapFrom(src => src.ProjectKind.ToString().AddSpacesBetweenCases(true));
                })
                .ForMember(m => m.ProjectType, opt =>
                {
                    opt.MapFrom(src => src.ProjectType.ToString().AddSpacesBetweenCases(true));
                })
                .ForMember(m => m.Status, opt =>
                {
                    opt.MapFrom(src => src.ProjectStatus.ToString().AddSpacesBetweenCases(true));
                })
                .ForMember(m => m.LastUpdate, opt =>
                {
                    opt.MapFrom(src => src.Modified);
                })
                .ForMember(m => m.BuildingType, opt =>
                {
                    opt.Ignore();
                })
                .AfterMap((src, dest, ctx) => {
                    // Callers must put a "ReferenceDictionary" entry in the mapping context's
                    // Items before mapping, or this lookup fails.
                    var d = (GarveNor.Mappers.ReferenceDictionary)ctx.Items["ReferenceDictionary"];
                    d.AddItem(src);
                });

            // Every reverse mapping ends as null, so no BimPlus object is ever produced from
            // ProjectInformation.
            CreateMap<ProjectInformation, BimPlusProjectInformation>()
                .ConvertUsing(src => null);
        }
    }
}
