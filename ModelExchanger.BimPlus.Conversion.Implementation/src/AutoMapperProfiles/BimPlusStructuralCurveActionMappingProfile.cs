/*
 * Registers AutoMapper maps that convert curve actions in both directions between the BimPlus
 * record and the analysis model's action types. There is one map each way for every kind of
 * structural reference: beam, surface edge, rib, opening edge and subregion edge. Each
 * reference-specific map pulls in a shared abstract map through IncludeBase, so value and base
 * load settings are written once and reused. Inbound maps split the two direction vector fields
 * into per-axis components and build the structural reference from the whole record. Outbound maps
 * turn units into plain numbers, shift edge indices up by one and fill only the reference members
 * that apply, leaving the rest ignored.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    using AutoMapper;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
    using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
    using ModelExchanger.BimPlus.DataAccess.Models.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Loads;
    using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

    using UnitsNet;
    using UnitsNet.Units;

    /// <summary>
    /// Defines the <see cref="BimPlusStructuralCurveActionMappingProfile" />.
    /// </summary>
    public sealed partial class BimPlusStructuralCurveActionMappingProfile : BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection, ForcePerLength>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralCurveActionMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralCurveActionMappingProfile()
        {
            // bimplus to analysis
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .IncludeBase<BimPlusStructuralCurveLoadBase<ActionDirection>, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ConstructUsing(ConstructBase)
                .ForMember(
                    instance => instance.Value1,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, ForcePerLength>(opt))
                .ForMember(
                    instance => instance.Value2,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, ForcePerLength?>(opt));

            // Inbound map for an action on a beam. Because it includes the abstract action map,
            // Value1, Value2, construction and the base load members come from there, and only the
            // reference, direction and eccentricity members are set here. StructuralReference
            // receives the whole source record rather than one property, so the reference is
            // assembled from several fields of the same record. Each direction component calls
            // MapDirectionVector with a text field and an axis index: 0 for X, 1 for Y and 2 for
            // Z. DirectionVector1 feeds the plain components and DirectionVector2 feeds the ones
            // ending in 2.
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnBeam>>()
                .IncludeBase<BimPlusStructuralCurveAction,
                    StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ForMember(
                    instance => instance.StructuralReference, 
                    opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnBeam>, Length>(opt))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnBeam>, Length>(opt));

            // Inbound map for an action on a surface edge. Its reference, direction and
            // eccentricity handling repeats the beam map, with the same axis indices 0, 1 and 2
            // read from DirectionVector1 and DirectionVector2. Unlike the beam and rib maps, it
            // sets ForceAction to CurveForceAction.Edge as a constant for every record, without
            // reading the BimPlus ForceAction. A record that the outbound edge map wrote as
            // OnInternalEdge therefore also comes back as Edge. Eccentricities go through the base
            // MapTo helper typed as Length.
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnEdge>>()
                .IncludeBase<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ForMember(
                    instance => instance.StructuralReference,
                    opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnEdge>, Length>(opt))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnEdge>, Length>(opt))
                .ForMember(
                    instance => instance.ForceAction,
                    opt => opt.MapFrom(source => CurveForceAction.Edge));
            // Inbound map for an action on a rib. It matches the beam map member for member and
            // differs only in its destination reference type. A change to the direction or
            // eccentricity handling here has to be repeated in the beam, edge, opening edge and
            // subregion edge maps to keep all inbound maps in step. Members not named here, such
            // as Value1 and Value2, are inherited through IncludeBase from the abstract action
            // map.
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnRib>>()
                .IncludeBase<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ForMember(
                    instance => instance.StructuralReference,
                    opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnRib>, Length>(opt))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnRib>, Length>(opt));

            // Outbound map from any analysis curve action to the BimPlus record; every
            // reference-specific outbound map below includes it. Value1 is written through
            // UnitsNet as a bare number in kilonewtons per meter, so 2500 N/m becomes 2.5. Value2
            // is nullable and goes through the base MapTo helper as double?. Every reference link,
            // name, edge index, direction vector and eccentricity is ignored here, which also
            // keeps these members from being reported as unmapped when the configuration is
            // validated. Each derived map overrides only the members its reference supplies, and
            // every other member stays ignored and unset.
            this.CreateMap<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .ForMember(
                    instance => instance.Value1,
                    opt => opt.MapFrom(source => source.Value1.KilonewtonsPerMeter))
                .ForMember(
                    instance => instance.Value2,
                    opt => this.MapTo<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction, double?>(opt))
                .ForMember(
                    instance => instance.Member2D,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.InternalEdge,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.InternalEdgeName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.ReferenceMember,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.ReferenceMemberName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.ReferenceMemberRib,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.ReferenceMemberRibName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DVaryingName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Edge,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DOpening,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DOpeningName,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DRegion,
                    opt => opt.Ignore())
                .ForMember(
                    instance => instance.Member2DRegionName,
                    opt => opt.Ignore());

            // Outbound map for a beam action. It includes both the base load map and the abstract
            // action map, and then fills ReferenceMember and ReferenceMemberName from the beam
            // reference. ReferenceMember is resolved by the base GetReferenceObject helper, typed
            // to the BimPlus curve member, and the direction vectors are turned back into strings
            // by MapTo. Eccentricities are written in millimeters, so an Ey of 0.05 m becomes 50.
            // Reading the name requires both StructuralReference and its ReferenceMember to be
            // set.
            this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnBeam>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .ForMember(
                    instance => instance.ReferenceMember,
                    opt => opt.MapFrom<BimPlusStructuralCurveMember>(
                        this.GetReferenceObject<CurveStructuralReferenceOnBeam, BimPlusStructuralCurveMember>))
                .ForMember(
                    instance => instance.ReferenceMemberName,
                    opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name))
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnBeam>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnBeam>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

            // Outbound map for an action on a surface edge, which fills one of two member slots
            // according to the thickness distribution. When Member2D.Thickness.Distribution is
            // Constant, the name goes to Member2DName and Member2DVaryingName is null; otherwise
            // it is the reverse, so exactly one name is set. Member2D and Member2DVarying are each
            // still passed to GetReferenceObject with their own target type. With InternalEdge
            // set, Edge is null and ForceAction is OnInternalEdge. Without it, InternalEdgeName is
            // null, Edge is the zero-based index plus one (index 2 is written as 3) and
            // ForceAction is OnEdge.
            this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .ForMember(
                    instance => instance.Member2D,
                    opt => opt.MapFrom<BimPlusStructuralSurfaceMember>(
                        this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMember>))
                .ForMember(
                    instance => instance.Member2DName,
                    opt => opt.MapFrom(
                        source => source.StructuralReference.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ?
                        source.StructuralReference.Member2D.Name : null))
                .ForMember(
                    instance => instance.Member2DVarying,
                    opt => opt.MapFrom<BimPlusStructuralSurfaceMemberVarying>(
                        this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMemberVarying>))
                .ForMember(
                    instance => instance.Member2DVaryingName,
                    opt => opt.MapFrom(
                        source => source.StructuralReference.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ?
                        source.StructuralReference.Member2D.Name : null))
                .ForMember(
                    instance => instance.InternalEdge,
                    opt => opt.MapFrom<BimPlusStructuralCurveEdge>(
                        this.GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralCurveEdge>))
                .ForMember(
                    instance => instance.InternalEdgeName,
                    opt => opt.MapFrom(source => source.StructuralReference.InternalEdge == null ? null : source.StructuralReference.InternalEdge.Name))
                .ForMember(
                    instance => instance.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.InternalEdge != null ? (int?) null : (source.StructuralReference.Edge + 1)))
                .ForMember(
                    instance => instance.ForceAction,
                    opt => opt.MapFrom(src => src.StructuralReference.InternalEdge != null 
                        ? BimPlusCurveForceAction.OnInternalEdge 
                        : BimPlusCurveForceAction.OnEdge))
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

            // Outbound map for an action on a rib. The rib reference exposes its member as
            // ReferenceMember, as the beam reference does. Here that member is resolved as a
            // BimPlus rib and written to ReferenceMemberRib and ReferenceMemberRibName, while
            // ReferenceMember and ReferenceMemberName stay ignored from the abstract map.
            // Direction vectors go through MapTo as strings, and eccentricities are written in
            // millimeters, so 0.12 m becomes 120.
            this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .ForMember(
                    instance => instance.ReferenceMemberRib,
                    opt => opt.MapFrom<BimPlusStructuralCurveMemberRib>(
                        this.GetReferenceObject<CurveStructuralReferenceOnRib, BimPlusStructuralCurveMemberRib>))
                .ForMember(
                    instance => instance.ReferenceMemberRibName,
                    opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name))
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

            // Outbound map for an action on the edge of an opening. GetReferenceObject resolves
            // the opening to a BimPlus opening, and its name is copied from
            // StructuralReference.Opening. Edge is the zero-based index plus one, with no
            // internal-edge branch as in the surface edge map, so index 0 is written as 1.
            // ForceAction is not set in this map, and Member2D, InternalEdge and the other
            // reference slots stay ignored.
            this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .ForMember(
                    instance => instance.Member2DOpening,
                    opt => opt.MapFrom<BimPlusStructuralSurfaceMemberOpening>(
                        this.GetReferenceObject<CurveStructuralReferenceOnOpeningEdge, BimPlusStructuralSurfaceMemberOpening>))
                .ForMember(
                    instance => instance.Member2DOpeningName,
                    opt => opt.MapFrom(source => source.StructuralReference.Opening.Name))
                .ForMember(
                    instance => instance.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.Edge + 1))
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

            // Outbound map for an action on the edge of a subregion, parallel to the opening edge
            // map. GetReferenceObject resolves the subregion to a BimPlus region, its name is
            // copied to Member2DRegionName, and the zero-based edge index is written one higher,
            // so edge 3 becomes 4. Eccentricities are converted to millimeters and direction
            // vectors to strings, as in the other outbound maps.
            this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, BimPlusStructuralCurveAction>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveLoadBase<ActionDirection>>()
                .IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, BimPlusStructuralCurveAction>()
                .ForMember(
                    instance => instance.Member2DRegion,
                    opt => opt.MapFrom<BimPlusStructuralSurfaceMemberRegion>(
                        this.GetReferenceObject<CurveStructuralReferenceOnSubregionEdge, BimPlusStructuralSurfaceMemberRegion>))
                .ForMember(
                    instance => instance.Member2DRegionName,
                    opt => opt.MapFrom(source => source.StructuralReference.Subregion.Name))
                .ForMember(
                    instance => instance.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.Edge + 1))
                .ForMember(
                    instance => instance.DirectionVector1,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.DirectionVector2,
                    opt => this.MapTo<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, BimPlusStructuralCurveAction, string>(opt))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

            // Inbound map back to an opening-edge action, the counterpart of the outbound opening
            // map. As in the beam map, the whole record is handed to StructuralReference.
            // MapDirectionVector splits DirectionVector1 and DirectionVector2 into three
            // components each, using axis indices 0, 1 and 2. ForceAction is not set here, unlike
            // in the inbound surface edge map.
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>>()
                .IncludeBase<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ForMember(
                    instance => instance.StructuralReference,
                    opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, Length>(opt))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, Length>(opt));

            // Inbound map back to a subregion-edge action, the same in shape as the opening edge
            // map above apart from its reference type. Values and the shared load members again
            // come from the included abstract map. Eccentricities are typed as Length through the
            // base MapTo helper.
            this.CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>>()
                .IncludeBase<BimPlusStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, ForcePerLength>>()
                .ForMember(
                    instance => instance.StructuralReference,
                    opt => opt.MapFrom(source => source))
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ForMember(
                    instance => instance.EccentricityEy,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, Length>(opt))
                .ForMember(
                    instance => instance.EccentricityEz,
                    opt => this.MapTo<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, Length>(opt));
        }
    }
}
