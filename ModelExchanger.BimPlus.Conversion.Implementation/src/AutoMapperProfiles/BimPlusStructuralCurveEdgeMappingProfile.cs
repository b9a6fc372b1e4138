/*
 * Maps a structural curve edge to and from its BimPlus storage form with AutoMapper. Going out,
 * the edge's surface member is split by thickness distribution: a constant-thickness member fills
 * Member2D and Member2DName, and any other distribution fills Member2DVarying and
 * Member2DVaryingName, so exactly one pair is set. Referenced members are fetched by name from the
 * mapping context, so they must be registered there before edges are mapped.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// AutoMapper profile to map StructuralCurveEdge and BimPlusStructuralCurveEdge
    /// </summary>
    public class BimPlusStructuralCurveEdgeMappingProfile : Profile
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BimPlusStructuralCurveEdgeMappingProfile()
        {
            // Nodes and SegmentsString carry the segments as node names and shapes; segments are
            // rebuilt from them as curves on the way back.
            CreateMap<StructuralCurveEdge, BimPlusStructuralCurveEdge>()
                .ForMember(m => m.Member2D,
                    opt => opt.MapFrom((source, d, m, context) =>
                    {
                        // A non-constant member yields null here so that it is carried only by the
                        // varying pair below.
                        if (source.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant)
                            return null;

                        // Looks up the already-mapped constant surface member registered in the
                        // context under this name.
                        return context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D.Name);
                    }))
                .ForMember(m => m.Member2DName,
                    opt => opt.MapFrom(x =>
                        x.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant
                            ? x.Member2D.Name
                            : null))
                .ForMember(m => m.Member2DVarying,
                    opt => opt.MapFrom((s, d, m, ctx) =>
                    {
                        // This is the exact inverse of the constant test above, which keeps the
                        // two reference pairs mutually exclusive.
                        if (s.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant)
                            return null;

                        return ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(s.Member2D.Name);
                    }))
                .ForMember(m => m.Member2DVaryingName,
                    opt => opt.MapFrom(x =>
                        x.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant
                            ? x.Member2D.Name
                            : null))
                .ForMember(m => m.Nodes, opt => opt.MapFrom(x => x.Segments.GetNodesListFromCurves(';')))
                .ForMember(m => m.SegmentsString, opt => opt.MapFrom(x => x.Segments.GetShapesListFromCurves(';')));


            // Reverse map from storage back to the analysis edge; segments are rebuilt by a
            // resolver typed on point connections.
            CreateMap<BimPlusStructuralCurveEdge, StructuralCurveEdge>()
                .ForMember(m => m.Member2D,
                    opt => opt.MapFrom((source, d, m, context) =>
                    {
                        // Member2DName wins when it has non-whitespace text; otherwise the varying
                        // name is used. For example, an empty Member2DName with a varying name of
                        // "S1" looks up "S1". Both branches resolve to the same
                        // StructuralSurfaceMember type.
                        return !string.IsNullOrWhiteSpace(source.Member2DName)
                            ? context.GetReferenceObject<StructuralSurfaceMember>(source.Member2DName)
                            : context.GetReferenceObject<StructuralSurfaceMember>(source.Member2DVaryingName);
                    }))
                .ForMember(x => x.Segments,
                    x => x.MapFrom<BimPlusStructuralMemberToCurvesResolver<StructuralPointConnection>>());


        }
    }
}
