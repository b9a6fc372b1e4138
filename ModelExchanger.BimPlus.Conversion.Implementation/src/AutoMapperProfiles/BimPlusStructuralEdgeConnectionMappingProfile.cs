/*
 * Defines AutoMapper conversions in both directions between the analysis model's structural edge
 * connection and its bim+ counterpart. The forward map splits the single surface member into a
 * uniform or a varying reference according to its thickness distribution. It resolves region,
 * opening and internal edge through the mapping context by name, turns each of the six stiffnesses
 * into a plain number in fixed units, and raises the edge index by one. The reverse map undoes
 * these steps: it picks one member name, lowers the edge index by one, and rebuilds translation
 * stiffness as a Pressure in meganewtons per square meter. Because references are resolved through
 * the context rather than mapped inline, the referenced objects have to be mapped before the
 * connections that point at them.
 */
using AutoMapper;
using UnitsNet;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// an automapper profile for the bim+ structural edge connection
    /// </summary>
    public class BimPlusStructuralEdgeConnectionMappingProfile : Profile
    {
        /// <summary>
        /// creates an instance of type <see cref="BimPlusStructuralEdgeConnectionMappingProfile"/>
        /// </summary>
        public BimPlusStructuralEdgeConnectionMappingProfile()
        {
            // Forward map: each stiffness becomes null when either its component or its stiffness
            // is missing, so an absent value never turns into zero. A translation stiffness of 2
            // MN/m² is written as 2.0, and rotation stiffness is written in meganewton meters per
            // radian per meter. The edge index is raised by one, so source edge 0 is written as
            // edge 1, and the reverse map lowers it again, giving 0 back on a round trip.
            CreateMap<StructuralEdgeConnection, BimPlusStructuralEdgeConnection>()
                .ForMember(m => m.Member2D,
                    opt => opt
                        .MapFrom((source, d, m, context) =>
                        {
                            // Only a uniform-thickness surface member goes into Member2D; any
                            // other distribution is routed to Member2DVarying, so at most one of
                            // the two references is set.
                            if (source.Member2D == null || source.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant)
                                return null;
                            // This line is reached only for a non-null member with constant
                            // thickness, so the plain lookup here, unlike the safe lookups below,
                            // always receives that member's name and never a null one.
                            return context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D?.Name);
                        }))
                .ForMember(m => m.Member2DName, opt => opt.MapFrom(source => source.Member2D!=null && source.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ? source.Member2D.Name : null))
                .ForMember(m => m.Member2DVarying,
                    opt => opt
                        .MapFrom((source, d, m, ctx) =>
                        {
                            // Mirror of the Member2D check: a uniform or absent member leaves
                            // Member2DVarying null.
                            if (source.Member2D == null || source.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant)
                                return null;
                            // The varying target type means the name has to resolve to a varying
                            // surface member in the context. Member2DVaryingName below is filled
                            // from the same member, so the object and its name stay paired.
                            return ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(source.Member2D.Name);
                        }))
                .ForMember(m => m.Member2DVaryingName, opt => opt.MapFrom(source => source.Member2D!=null && source.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? source.Member2D.Name : null))
                .ForMember(m => m.Member2DRegion,
                    opt => opt.MapFrom((source, dest, member, ctx) =>
                    {
                        // Region, opening and internal edge are optional; a null name goes through
                        // the safe lookup instead of the plain one used for the members.
                        return ctx.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberRegion>(source.Member2DRegion?.Name);
                    }))
                .ForMember(m => m.Member2DOpening, opt => opt.MapFrom((source, dest, member, ctx) =>
                    {
                        // An absent opening yields a null name through the null-conditional, and
                        // that null is handed to the safe lookup as is.
                        return ctx.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberOpening>(source.Member2DOpening?.Name);
                    }))
                .ForMember(m => m.InternalEdgeName, opt => opt.MapFrom(src => src.InternalEdge != null ? src.InternalEdge.Name : null))
                .ForMember(m => m.InternalEdge, opt => opt
                    .MapFrom((src, dest, member, ctx) =>
                    {
                        // InternalEdgeName is filled from the same source edge just above, so the
                        // bim+ object carries both the resolved edge and its name, and the reverse
                        // map reads only the name.
                        return ctx.SafeGetReferenceObject<BimPlusStructuralCurveEdge>(src.InternalEdge?.Name);
                    }))
                .ForMember(m => m.TranslationXStiffness, opt => opt.MapFrom(src => src.TranslationX != null && src.TranslationX.Stiffness != null ? src.TranslationX.Stiffness.Value.MeganewtonsPerSquareMeter : (double?) null))
                .ForMember(m => m.TranslationYStiffness, opt => opt.MapFrom(src => src.TranslationY != null && src.TranslationY.Stiffness != null ? src.TranslationY.Stiffness.Value.MeganewtonsPerSquareMeter : (double?) null))
                .ForMember(m => m.TranslationZStiffness, opt => opt.MapFrom(src => src.TranslationZ != null && src.TranslationZ.Stiffness != null ? src.TranslationZ.Stiffness.Value.MeganewtonsPerSquareMeter : (double?) null))
                .ForMember(m => m.RotationXStiffness, opt => opt.MapFrom(src => src.RotationX != null && src.RotationX.Stiffness != null ? src.RotationX.Stiffness.Value.MeganewtonMetersPerRadianPerMeter : (double?) null))
                .ForMember(m => m.RotationYStiffness, opt => opt.MapFrom(src => src.RotationY != null && src.RotationY.Stiffness != null ? src.RotationY.Stiffness.Value.MeganewtonMetersPerRadianPerMeter : (double?) null))
                .ForMember(m => m.RotationZStiffness, opt => opt.MapFrom(src => src.RotationZ != null && src.RotationZ.Stiffness != null ? src.RotationZ.Stiffness.Value.MeganewtonMetersPerRadianPerMeter : (double?) null))
                .ForMember(x => x.Edge, opt => opt.MapFrom(src => src.Edge + 1));
            // Reverse map resolves every reference by its stored name rather than by object, so
            // the referenced members, regions, openings and edges must already be mapped into the
            // context first.
            CreateMap<BimPlusStructuralEdgeConnection, StructuralEdgeConnection>()
                .ForMember(dest => dest.InternalEdge,
                    opt => opt.MapFrom((src,dest, member, ctx)=> ctx.SafeGetReferenceObject<StructuralCurveEdge>(src.InternalEdgeName)))
                .ForMember(m => m.Member2DOpening,
                    opt => opt.MapFrom((src, dest, member, ctx) => ctx.SafeGetReferenceObject<StructuralSurfaceMemberOpening>(src.Member2DOpeningName)))
                .ForMember(m => m.Member2DRegion,
                    opt => opt.MapFrom((src, dest, member, ctx) => ctx.SafeGetReferenceObject<StructuralSurfaceMemberRegion>(src.Member2DRegionName)))
                .ForMember(x => x.Edge, opt => opt.MapFrom(src => src.Edge - 1))
                .ForMember(m => m.Member2D,
                    opt => opt.MapFrom((source, d, m, context) =>
                    {
                        // The reverse map folds both forward targets back into one Member2D: a
                        // varying name, when not blank, wins over the uniform name.
                        var name = string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? source.Member2DName : source.Member2DVaryingName;
                        // A blank or whitespace varying name, for example "  ", falls back to
                        // Member2DName; when both are blank, the safe lookup receives the blank
                        // uniform name. Either way the result is typed as the plain surface
                        // member, whichever forward target the name came from. Translation
                        // stiffness rebuilt below turns 2.0 back into 2 MN/m² and keeps null as
                        // null, while rotation stiffness and all six release types are passed
                        // through MapFrom without an explicit unit conversion.
                        return context.SafeGetReferenceObject<StructuralSurfaceMember>(name);
                    }))
                .ForPath(m => m.TranslationX.Stiffness, opt => opt.MapFrom(x => x.TranslationXStiffness.HasValue ? Pressure.FromMeganewtonsPerSquareMeter(x.TranslationXStiffness.Value) : (Pressure?)null))
                .ForPath(m => m.TranslationY.Stiffness, opt => opt.MapFrom(x => x.TranslationYStiffness.HasValue ? Pressure.FromMeganewtonsPerSquareMeter(x.TranslationYStiffness.Value) : (Pressure?)null))
                .ForPath(m => m.TranslationZ.Stiffness, opt => opt.MapFrom(x => x.TranslationZStiffness.HasValue ? Pressure.FromMeganewtonsPerSquareMeter(x.TranslationZStiffness.Value) : (Pressure?)null))
                .ForPath(m => m.RotationX.Stiffness, opt => opt.MapFrom(x => x.RotationXStiffness))
                .ForPath(m => m.RotationY.Stiffness, opt => opt.MapFrom(x => x.RotationYStiffness))
                .ForPath(m => m.RotationZ.Stiffness, opt => opt.MapFrom(x => x.RotationZStiffness))
                .ForPath(m => m.RotationX.Type, opt => opt.MapFrom(x => x.RotationXType))
                .ForPath(m => m.RotationY.Type, opt => opt.MapFrom(x => x.RotationYType))
                .ForPath(m => m.RotationZ.Type, opt => opt.MapFrom(x => x.RotationZType))
                .ForPath(m => m.TranslationX.Type, opt => opt.MapFrom(x => x.TranslationXType))
                .ForPath(m => m.TranslationY.Type, opt => opt.MapFrom(x => x.TranslationYType))
                .ForPath(m => m.TranslationZ.Type, opt => opt.MapFrom(x => x.TranslationZType));
        }
    }
}
