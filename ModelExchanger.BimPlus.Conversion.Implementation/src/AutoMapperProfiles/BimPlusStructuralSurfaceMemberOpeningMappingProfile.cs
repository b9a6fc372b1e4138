/*
 * Maps surface member openings in both directions between the analysis model and the BimPlus
 * model. The outbound direction is handed entirely to a custom converter. The inbound direction
 * looks up the owning surface member by name through the mapping context and rebuilds the edges
 * from point connections.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class BimPlusStructuralSurfaceMemberOpeningMappingProfile : Profile
    {
        public BimPlusStructuralSurfaceMemberOpeningMappingProfile()
        {
            // ConvertUsing replaces member-by-member mapping, so any ForMember added to this map
            // would have no effect.
            this.CreateMap<StructuralSurfaceMemberOpening, BimPlusStructuralSurfaceMemberOpening>()
                .ConvertUsing<StructuralSurfaceMemberOpeningResolver>();
            
            // Member2D uses the varying name when it is not blank and otherwise the plain name.
            // The map leaves Area unset.
            this.CreateMap<BimPlusStructuralSurfaceMemberOpening, StructuralSurfaceMemberOpening>()
                .ForMember(m => m.Member2D, opt => { opt.MapFrom((source, d, m, context) => 
                    !string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? context.SafeGetReferenceObject<StructuralSurfaceMember>(source.Member2DVaryingName) : context.SafeGetReferenceObject<StructuralSurfaceMember>(source.Member2DName)); })
                .ForMember(dest => dest.Edges, opt => { opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>(); })
                .ForMember(m => m.Area, opt => opt.Ignore());
        }
    }
}
