/*
 * Builds ProjectInformation from the same model-information source, setting only a new Guid Id and
 * a Name. A blank or whitespace Title becomes "Advance Design project", and all other members are
 * ignored.
 */
using AutoMapper;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AnalysisDataModel;
using System;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.Other
{
    public sealed class ProjectInformationProfile : Profile
    {
        public ProjectInformationProfile()
        {
            CreateMap<AdvanceDesignModelInformation, ProjectInformation>()
                .ForMember(dest => dest.Id,
                    opt => opt.MapFrom(src => Guid.NewGuid()))
                .ForMember(dest => dest.Name,
                    opt => opt.MapFrom(src =>
                    string.IsNullOrWhiteSpace(src.Title) ? "Advance Design project" : src.Title))
                .ForAllOtherMembers(opt => opt.Ignore());
        }
    }
}
