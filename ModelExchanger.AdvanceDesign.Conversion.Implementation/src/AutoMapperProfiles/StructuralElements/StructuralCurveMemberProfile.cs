/*
 * Configures AutoMapper to turn an Advance Design curve member into an analysis curve member:
 * curves come from a resolver, the cross-section is fetched by name from the mapping context, and
 * nine destination members are left unmapped.
 */
using AutoMapper;
using AutoMapper.Configuration.Conventions;
using GarveNor.Extensions; //the AutoMapperExtensions variations
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel; using ModelExchanger.AnalysisDataModel.Libraries; using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <summary>
    /// Maps a beam-like member to an analysis curve member, resolving geometry and cross-section by
    /// reference.
    /// </summary>
    public sealed class StructuralCurveMemberProfile : Profile
    {
        /// <summary>
        /// The cross-section lookup searches StructuralCrossSection and every type derived from it,
        /// so a manufactured, parametric or general section matches. Only CrossSectionStartName is
        /// read; an end section is not used here. The named section must already be in the context
        /// when a member is mapped, so cross-sections are mapped first.
        /// </summary>
        public StructuralCurveMemberProfile()
        {
            // Every mapping call gets a new Guid, so mapping the same source twice gives two
            // members with different identifiers.
            CreateMap<AdvanceDesignStructuralCurveMember, StructuralCurveMember>()
                            .ForMember(dest => dest.Id, opt => opt.MapFrom(src => Guid.NewGuid()))
                            .ForMember(dest => dest.Curves, opt => opt.MapFrom<AdvanceDesignCoordinatesToCurvesResolver>())
                            .ForMember(dest => dest.CrossSection, opt => opt.MapFrom((src, dest, destMember, context) => context.GetDerivedReferenceObject<StructuralCrossSection>(src.LinearElement.CrossSectionStartName)))
                            .ForMember(src => src.Type, opt => opt.Ignore()) //enum flexible
                            .ForMember(src => src.Behaviour, opt => opt.Ignore())
                            .ForMember(src => src.Color, opt => opt.Ignore())
                            .ForMember(src => src.BucklingLength, opt => opt.Ignore())
                            .ForMember(src => src.SystemLine, opt => opt.Ignore())
                            .ForMember(src => src.Results, opt => opt.Ignore())
                            .ForMember(src => src.InternalNodes, opt => opt.Ignore())
                            .ForMember(src => src.ArbitraryDefinition, opt => opt.Ignore())
                            .ForMember(src => src.ParentId, opt => opt.Ignore())
                ;
        }
    }
}
