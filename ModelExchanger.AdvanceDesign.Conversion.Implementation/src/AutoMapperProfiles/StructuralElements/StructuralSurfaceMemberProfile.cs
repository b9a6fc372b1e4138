/*
 * Configures AutoMapper to turn a surface member read from the source model into an analysis
 * StructuralSurfaceMember. Its edges are built by AdvanceDesignCoordinatesToCurvesResolver, and
 * its material is fetched through the mapping context's GetReferenceObject, keyed by the source
 * planar element's material. Several destination members are left unmapped.
 */
using AutoMapper;
using AutoMapper.Configuration.Conventions;
using GarveNor.Extensions; //the AutoMapperExtensions variations
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel; using ModelExchanger.AnalysisDataModel.Libraries; using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <summary>
    /// Maps a slab-like element to an analysis surface member, building edges from its coordinates.
    /// </summary>
    public sealed class StructuralSurfaceMemberProfile : Profile
    {
        /// <summary>
        /// Type, Color, InternalNodes, Area and ParentId are ignored, so they keep whatever value
        /// the destination object starts with. The Material lambda reads
        /// src.PlanarElement.Material, so each mapped source is expected to carry a PlanarElement.
        /// </summary>
        public StructuralSurfaceMemberProfile()
        {
            // A new Guid is assigned per mapping, not taken from the source.
            CreateMap<AdvanceDesignStructuralSurfaceMember, StructuralSurfaceMember>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(src => Guid.NewGuid()))
                .ForMember(dest => dest.Edges, opt => opt.MapFrom<AdvanceDesignCoordinatesToCurvesResolver>())
                .ForMember(dest => dest.Material, opt => opt.MapFrom((src, dest, destMember, context) => context.GetReferenceObject<StructuralMaterial>(src.PlanarElement.Material)))
                .ForMember(dest => dest.Type, opt => opt.Ignore())
                .ForMember(dest => dest.Color, opt => opt.Ignore())
                .ForMember(dest => dest.InternalNodes, opt => opt.Ignore())
                .ForMember(dest => dest.Area, opt => opt.Ignore())
                .ForMember(dest => dest.ParentId, opt => opt.Ignore())
                ;
        }
    }
}
