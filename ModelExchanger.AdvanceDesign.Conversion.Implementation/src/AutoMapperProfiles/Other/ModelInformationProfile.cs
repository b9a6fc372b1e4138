/*
 * Maps Advance Design model information to the analysis ModelInformation. Each mapping gives it a
 * new Guid and copies the title plus the coordinate-system, source-application and unit members.
 * Every other destination member is ignored and keeps whatever the constructed object holds.
 */
using AutoMapper;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AnalysisDataModel;
using System;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.Other
{
    public sealed class ModelInformationProfile : Profile
    {
        public ModelInformationProfile()
        {
            CreateMap<AdvanceDesignModelInformation, ModelInformation>()
                .ForMember(dest => dest.Id,
                    opt => opt.MapFrom(src => Guid.NewGuid()))
                .ForMember(dest => dest.Name,
                    opt => opt.MapFrom(src =>
                    string.IsNullOrWhiteSpace(src.Title) ? "Advance Design model" : src.Title))
                .ForMember(dest => dest.LocalCoordinateSystem,
                    opt => opt.MapFrom(src => src.LocalCoordinateSystem))
                .ForMember(dest => dest.GlobalCoordinateSystem,
                    opt => opt.MapFrom(src => src.GlobalCoordinateSystem))
                .ForMember(dest => dest.SourceApplication,
                    opt => opt.MapFrom(src => src.SourceApplication))
                .ForMember(dest => dest.SystemOfUnits,
                    opt => opt.MapFrom(src => src.SystemOfUnits))
                .ForAllOtherMembers(opt => opt.Ignore());
        }
    }
}
