/*
 * Defines how an AdvanceDesignCoordinate becomes a StructuralPointConnection. It gives each result
 * a fresh id and leaves Results unmapped.
 */
using AutoMapper;
using AutoMapper.Configuration.Conventions;
using GarveNor.Extensions; //the AutoMapperExtensions variations
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralPointConnectionProfile : Profile
    {
        public StructuralPointConnectionProfile()
        {
            CreateMap<AdvanceDesignCoordinate, StructuralPointConnection>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => Guid.NewGuid()))
                .ForMember(dest => dest.Results, opt => opt.Ignore())
                .AddDestinationItemToDictionary();
        }
    }
}
