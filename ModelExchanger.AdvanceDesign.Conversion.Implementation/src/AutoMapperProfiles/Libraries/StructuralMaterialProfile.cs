/*
 * Configures AutoMapper to build an analysis-model StructuralMaterial from an Advance Design
 * structural material, copying the source Name into Quality and leaving design properties, G
 * modulus, unit mass, subtype and structural name unset by this map.
 */
using System;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AnalysisDataModel.Libraries;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.Libraries;

public sealed class StructuralMaterialProfile : Profile
{
    public StructuralMaterialProfile()
    {
        CreateMap<AdvanceDesignStructuralMaterial, StructuralMaterial>()
            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => Guid.NewGuid()))
            .ForMember(dest => dest.Quality, opt => opt.MapFrom(src => src.Name))
            .ForMember(dest => dest.DesignProperties, opt => opt.Ignore())
            .ForMember(dest => dest.GModulus, opt => opt.Ignore())
            .ForMember(dest => dest.UnitMass, opt => opt.Ignore())
            .ForMember(dest => dest.Subtype, opt => opt.Ignore())
            .ForMember(dest => dest.StructuralName, opt => opt.Ignore())
            .AddDestinationItemToDictionary((Func<StructuralMaterial, string>)null);
    }
}
