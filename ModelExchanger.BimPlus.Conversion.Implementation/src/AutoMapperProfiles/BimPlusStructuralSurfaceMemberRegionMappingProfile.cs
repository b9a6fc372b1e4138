/*
 * Defines AutoMapper conversions in both directions between the analysis model's surface member
 * region and the BimPlus region record. Going out, unit-bearing values become plain numbers in
 * millimetres or square metres, and edge curves become ';'-delimited node and shape strings. The
 * parent member is routed to either the constant or the varying reference according to its
 * thickness distribution. Coming back, the member is looked up by name in the resolution context
 * and edges are rebuilt by a resolver, so the result depends on what that context already holds.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralSurfaceMemberRegionMappingProfile : Profile
    {
        public BimPlusStructuralSurfaceMemberRegionMappingProfile()
            : base()
        {

            // Outbound map: the analysis region becomes a BimPlus record with numeric fields and
            // string-encoded geometry.
            CreateMap<StructuralSurfaceMemberRegion, BimPlusStructuralSurfaceMemberRegion>()
                .ForMember(
                    m => m.Nodes,
                    opt => opt.MapFrom(src => src.Edges.GetNodesListFromCurves(';')))
                .ForMember(
                    m => m.EccentricityEz,
                    opt => opt.MapFrom(
                    src => src.EccentricityEz.Millimeters))
                .ForMember(
                    m => m.EdgesString,
                    opt => opt.MapFrom(src => src.Edges.GetShapesListFromCurves(';')))

                .ForMember(
                    m => m.Member2D,
                    opt =>
                    {
                        // The constant-thickness member reference is filled only when the
                        // distribution is Constant and is null otherwise, which mirrors
                        // Member2DVarying below.
                        opt.MapFrom((StructuralSurfaceMemberRegion source, BimPlusStructuralSurfaceMemberRegion d, BimPlusStructuralSurfaceMember m, ResolutionContext context) =>
                            source.Member2D.Thickness.Distribution == ModelExchanger.AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? context.SafeGetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D?.Name) : null);
                    } )
                .ForMember(
                    m => m.Member2DName,
                    opt =>
                    {
                        // Together with Member2DVaryingName, exactly one of the two name fields
                        // receives the member name and the other stays null.
                        opt.MapFrom(x => x.Member2D.Thickness.Distribution == AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? x.Member2D.Name : default(string));
                    })
                .ForMember(
                    m => m.Member2DVarying,
                    opt =>
                    {
                        opt.MapFrom((StructuralSurfaceMemberRegion s, BimPlusStructuralSurfaceMemberRegion d, BimPlusStructuralSurfaceMemberVarying m, ResolutionContext ctx) =>
                        {
                            // This is the inverse of the Member2D rule, so any non-Constant
                            // distribution resolves the member as the varying BimPlus type.
                            return s.Member2D.Thickness.Distribution == ModelExchanger.AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? null : ctx.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(s.Member2D?.Name);
                        });
                    }
                )
                .ForMember(
                    m => m.Member2DVaryingName,
                    opt =>
                    {
                        // For example, a Constant member named "S1" gives Member2DName = "S1" and
                        // Member2DVaryingName = null, and a varying one gives the reverse.
                        opt.MapFrom(x => x.Member2D.Thickness.Distribution != AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? x.Member2D.Name : default(string));
                    })

                .ForMember(
                    m => m.Thickness,
                    opt =>
                    {
                        // The quantity is converted to millimetres, so a thickness of 0.2 m is
                        // written as 200.
                        opt.MapFrom(src => src.Thickness.Millimeters);
                    })

                .ForMember(
                    m => m.Area,
                    opt =>
                    {
                        // The area is written as a plain number of square metres.
                        opt.MapFrom(source => source.Area.SquareMeters);
                    })

                .AddDestinationItemToDictionary();


            // Inbound map: the BimPlus record is turned back into the analysis region.
            CreateMap<BimPlusStructuralSurfaceMemberRegion, StructuralSurfaceMemberRegion>()
              .ForMember(
                    m => m.Thickness,
                    opt =>
                    {
                        opt.MapFrom(source => source.Thickness);
                    })
                .ForMember(
                    m => m.EccentricityEz,
                    opt =>
                    {
                        opt.MapFrom(source => source.EccentricityEz);
                    })
                .ForMember(
                m => m.Member2D,
                opt =>
                {
                    opt.MapFrom((BimPlusStructuralSurfaceMemberRegion source, StructuralSurfaceMemberRegion d, StructuralSurfaceMember m, ResolutionContext context) =>
                    {
                        // The varying name wins whenever it is non-blank; otherwise the lookup
                        // uses Member2DName, even when that is blank too.
                        if (!string.IsNullOrWhiteSpace(source.Member2DVaryingName))
                            return context.SafeGetReferenceObject<StructuralSurfaceMember>(source.Member2DVaryingName);
                        else
                            return context.SafeGetReferenceObject<StructuralSurfaceMember>(source.Member2DName);
                    });
                 }
                )
                .ForMember(
                    dest => dest.Edges,
                    opt =>
                    {
                        // Edges are rebuilt by a resolver typed with StructuralPointConnection as
                        // the node type.
                        opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>();
                    })

                .ForMember(
                    m => m.Area,
                    opt =>
                    {
                        opt.MapFrom(source => source.Area);
                    })

            ;
        }
    }
}
