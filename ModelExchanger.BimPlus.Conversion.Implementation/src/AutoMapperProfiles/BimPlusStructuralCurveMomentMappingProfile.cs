/*
 * Sets up two-way AutoMapper maps between the BimPlus curve moment record and the analysis model's
 * curve moments, whose generic argument is the kind of structural reference: beam, surface edge,
 * rib, opening edge or subregion edge. When BimPlus data is read in, it goes through the map to
 * the abstract moment type. ConstructBase then picks a concrete reference kind from ForceAction
 * and maps again through the matching typed map, and each typed map copies the whole source record
 * into StructuralReference. When data is written back, a shared map ignores every reference field,
 * and each typed map fills only the fields of its own kind, resolving objects through
 * GetReferenceObject.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    using System;
    using AutoMapper;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
    using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
    using ModelExchanger.BimPlus.DataAccess.Models;
    using ModelExchanger.BimPlus.DataAccess.Models.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Loads;
    using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
    using UnitsNet;

    /// <summary>
    /// Fixes the generic curve load profile to moments: directions use MomentDirection and
    /// magnitudes use the UnitsNet TorquePerLength quantity, so the base profile's shared members
    /// carry these types.
    /// </summary>
    public sealed class BimPlusStructuralCurveMomentMappingProfile :
        BimPlusStructuralCurveLoadBaseMappingProfile<MomentDirection, TorquePerLength>
    {
        /// <summary>
        /// Every map is registered here, and each reverse map includes the shared reverse map by
        /// its exact source and destination pair. Renaming or dropping the shared map therefore
        /// breaks every typed map that names it in IncludeBase.
        /// </summary>
        public BimPlusStructuralCurveMomentMappingProfile()
        {
            // AutoMapper cannot create an instance of the abstract target itself, so
            // ConstructUsing hands creation to ConstructBase, which returns an already mapped
            // concrete moment. IncludeBase brings in the base load profile's rules for the members
            // every curve load shares.
            this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()
                .IncludeBase<BimPlusStructuralCurveLoadBase<MomentDirection>,
                    StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()
                .ConstructUsing(this.ConstructBase);

            // Load on beam
            this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnBeam>>()
                .IncludeBase<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()

                .ForMember(
                    instance => instance.StructuralReference,
                    opt => { opt.MapFrom(source => source); });

            // Load on edge
            IMappingExpression<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnEdge>> curveStructuralReferenceOnEdgeMapping =
                this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnEdge>>()
                    .IncludeBase<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()

                    .ForMember(
                        instance => instance.StructuralReference,
                        opt => { opt.MapFrom(source => source); });

            // On the model side the edge ForceAction is always Edge, whether BimPlus stored OnEdge
            // or OnInternalEdge. When writing back, the reverse edge map rebuilds the BimPlus
            // value from whether the reference has an InternalEdge.
            curveStructuralReferenceOnEdgeMapping.ForMember(
                curveStructuralReference => curveStructuralReference.ForceAction,
                opt => { opt.MapFrom(source => CurveForceAction.Edge); });

            // Load on rib
            this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnRib>>()
                .IncludeBase<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()

                .ForMember(
                    instance => instance.StructuralReference,
                    opt => { opt.MapFrom(source => source); });

            // Load on curve
            this.CreateMap<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveLoadBase<MomentDirection>>()

                .ForMember(
                    instance => instance.Member2D,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.InternalEdge,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.InternalEdgeName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.ReferenceMember,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.ReferenceMemberName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.ReferenceMemberRib,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.ReferenceMemberRibName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DVaryingName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Edge,
                    opt => { opt.Ignore(); })
                
                .ForMember(
                    instance => instance.Member2DOpening,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DOpeningName,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DRegion,
                    opt => { opt.Ignore(); })

                .ForMember(
                    instance => instance.Member2DRegionName,
                    opt => { opt.Ignore(); });
            
            // Load on beam
            this.CreateMap<StructuralCurveMoment<CurveStructuralReferenceOnBeam>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()

                .ForMember(
                    instance => instance.ReferenceMember,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnBeam, BimPlusStructuralCurveMember>); })

                .ForMember(
                    instance => instance.ReferenceMemberName,
                    opt => { opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name); });

            // Load on curve edge
            this.CreateMap<StructuralCurveMoment<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()

                .ForMember(
                    instance => instance.Member2D,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMember>); })

                .ForMember(
                    instance => instance.Member2DName,
                    opt => { opt.MapFrom(source => source.StructuralReference.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? null : source.StructuralReference.Member2D.Name); })

                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMemberVarying>); })

                .ForMember(
                    instance => instance.Member2DVaryingName,
                    opt => { opt.MapFrom(source => source.StructuralReference.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ? null : source.StructuralReference.Member2D.Name); })

                .ForMember(
                    instance => instance.InternalEdge,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralCurveEdge>); })

                .ForMember(
                    instance => instance.InternalEdgeName,
                    opt => { opt.MapFrom(source => source.StructuralReference.InternalEdge == null ? null : source.StructuralReference.InternalEdge.Name); })

                .ForMember(
                    instance => instance.Edge,
                    opt => { opt.MapFrom(source => source.StructuralReference.Edge == -1 ? null : (int?)(source.StructuralReference.Edge + 1)); })

                .ForMember(
                    instance => instance.ForceAction,
                    opt =>
                    {
                        // Whether InternalEdge is set is the only signal that tells the two edge
                        // kinds apart: a reference with an InternalEdge becomes OnInternalEdge,
                        // and any other becomes OnEdge. The other members of this map split the
                        // same way. An Edge index of -1 is written as null, and any other index is
                        // shifted up by one, so index 0 is written as 1. The thickness
                        // distribution decides which name is filled: a Constant distribution fills
                        // Member2DName and leaves Member2DVaryingName null, and any other
                        // distribution does the reverse, so exactly one of the two names is set.
                        opt.MapFrom(
                            source => source.StructuralReference.InternalEdge != null
                                ? BimPlusCurveForceAction.OnInternalEdge
                                : BimPlusCurveForceAction.OnEdge);
                    });

            // Load on curve rib
            this.CreateMap<StructuralCurveMoment<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()

                .ForMember(
                    instance => instance.ReferenceMemberRib,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnRib, BimPlusStructuralCurveMemberRib>); })

                .ForMember(
                    instance => instance.ReferenceMemberRibName,
                    opt => { opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name); });

            // Load on curve opening edge
            this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>>()
                .IncludeBase<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()

                .ForMember(
                    instance => instance.StructuralReference,
                    opt => { opt.MapFrom(source => source); });

            // Load on curve opening edge
            this.CreateMap<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()

                .ForMember(
                    instance => instance.Member2DOpening,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnOpeningEdge, BimPlusStructuralSurfaceMemberOpening>); })

                .ForMember(
                    instance => instance.Member2DOpeningName,
                    opt => { opt.MapFrom(source => source.StructuralReference.Opening.Name); })

                .ForMember(
                    instance => instance.Edge,
                    opt => { opt.MapFrom(source => source.StructuralReference.Edge + 1); });

            // Load on curve subregion edge
            this.CreateMap<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>>()
                .IncludeBase<BimPlusStructuralCurveMoment, StructuralCurveActionAbstract<MomentDirection, TorquePerLength>>()

                .ForMember(
                    instance => instance.StructuralReference,
                    opt => { opt.MapFrom(source => source); });

            // Load on curve subregion edge
            this.CreateMap<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>, BimPlusStructuralCurveMoment>()
                .IncludeBase<StructuralCurveActionAbstract<MomentDirection, TorquePerLength>, BimPlusStructuralCurveMoment>()

                .ForMember(
                    instance => instance.Member2DRegion,
                    opt => { opt.MapFrom(this.GetReferenceObject<CurveStructuralReferenceOnSubregionEdge, BimPlusStructuralSurfaceMemberRegion>); })

                .ForMember(
                    instance => instance.Member2DRegionName,
                    opt => { opt.MapFrom(source => source.StructuralReference.Subregion.Name); })

                .ForMember(
                    instance => instance.Edge,
                    opt => { opt.MapFrom(source => source.StructuralReference.Edge + 1); });
        }

        /// <summary>
        /// Acts as the constructor for the abstract target. It runs the full typed map through
        /// context.Mapper, so the object it returns is already populated, not merely created.
        /// Because this call goes back into the mapper, the typed maps it names must exist in the
        /// same configuration, or mapping fails at this point.
        /// </summary>
        private StructuralCurveActionAbstract<MomentDirection, TorquePerLength> ConstructBase(
            BimPlusStructuralCurveMoment source, ResolutionContext context)
        {
            // ForceAction is the only input that decides the concrete type; no other field of the
            // record is checked here.
            switch (source.ForceAction)
            {
                case BimPlusCurveForceAction.OnBeam:
                    // For example, a record with ForceAction OnBeam comes back as a beam-reference
                    // moment whose StructuralReference was mapped from the whole record.
                    return context.Mapper.Map<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnBeam>>(source);
                case BimPlusCurveForceAction.OnInternalEdge:
                // Both edge variants share one target type; the edge map then sets ForceAction to
                // Edge, so which variant was read is not kept in that field.
                case BimPlusCurveForceAction.OnEdge:
                    return context.Mapper.Map<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnEdge>>(source);
                case BimPlusCurveForceAction.OnRib:
                    // A rib gets its own reference type, even though its reverse map also reads a
                    // ReferenceMember like the beam map does.
                    return context.Mapper.Map<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnRib>>(source);
                case BimPlusCurveForceAction.OnOpeningEdge:
                    // Opening edges have no separate ForceAction on the model side, so the
                    // reference type alone carries the distinction.
                    return context.Mapper.Map<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>>(source);
                case BimPlusCurveForceAction.OnSubregionEdge:
                    // Subregion edges are handled the same way as opening edges: the reference
                    // type alone identifies them.
                    return context.Mapper.Map<BimPlusStructuralCurveMoment, StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>>(source);
                default:
                    // Any ForceAction not listed above, such as an unexpected enum value, throws
                    // instead of producing a partly filled load, and this stops the conversion of
                    // that record.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Adapter with the four-argument shape that MapFrom accepts for a resolver: source,
        /// destination, current destination member and context. It ignores the destination and the
        /// member value and forwards only the source's StructuralReference and the context to the
        /// inherited single-type overload. This lets each reverse map choose the BimPlus object
        /// type it needs; for example, the beam map asks for BimPlusStructuralCurveMember, and the
        /// edge map asks for a surface member, a varying surface member and a curve edge.
        /// </summary>
        private TReferenceObject GetReferenceObject<TCurveStructuralReference, TReferenceObject>(
            StructuralCurveMoment<TCurveStructuralReference> source, BimPlusStructuralCurveMoment destination,
            TReferenceObject member, ResolutionContext context)
            where TCurveStructuralReference : class, ICurveStructuralReference
            where TReferenceObject : IBimPlusObject
        {
            // StructuralReference has the type TCurveStructuralReference, which the constraint
            // limits to an ICurveStructuralReference class, so a single inherited overload serves
            // every reference kind without casts.
            return this.GetReferenceObject<TReferenceObject>(source.StructuralReference, context);
        }
    }
}
