/*
 * Defines two AutoMapper maps between the analysis-model thermal curve action and its BimPlus
 * counterpart, one for each direction. Properties with matching names follow AutoMapper's
 * conventions. The member, member rib and load case are instead resolved through the resolution
 * context's SafeGetReferenceObject extension, keyed by a name, so those referenced objects are not
 * mapped as nested copies.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// Definition of mapping from <see cref="StructuralCurveActionThermal"/> to <see cref="BimPlusStructuralCurveActionThermal"/> and vice versa.
    /// </summary>
    public sealed class BimPlusStructuralCurveActionThermalMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralCurveActionThermalMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralCurveActionThermalMappingProfile()
        {
            // Analysis to BimPlus: each reference is looked up by the Name of the object the
            // source points to.
            this.CreateMap<StructuralCurveActionThermal, BimPlusStructuralCurveActionThermal>()
                .ForMember(destination => destination.Member, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    // The null-conditional passes a null name when the source has no member
                    // instead of throwing here; the rib and load case below do the same.
                    return ctx.SafeGetReferenceObject<BimPlusStructuralCurveMember>(src.Member?.Name);
                }))
                .ForMember(destination => destination.MemberRib, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    return ctx.SafeGetReferenceObject<BimPlusStructuralCurveMemberRib>(src.MemberRib?.Name);
                }))
                .ForMember(destination => destination.LoadCase, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    return ctx.SafeGetReferenceObject<BimPlusStructuralLoadCase>(src.LoadCase?.Name);
                }));

            // BimPlus to analysis: the BimPlus model carries plain name properties, which are used
            // directly as lookup keys for the analysis-model types.
            this.CreateMap<BimPlusStructuralCurveActionThermal, StructuralCurveActionThermal>()
                .ForMember(destination => destination.Member, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    return ctx.SafeGetReferenceObject<StructuralCurveMember>(src.MemberName);
                }))
                .ForMember(destination => destination.MemberRib, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    return ctx.SafeGetReferenceObject<StructuralCurveMemberRib>(src.MemberRibName);
                }))
                .ForMember(destination => destination.LoadCase, opt => opt.MapFrom((src, dest, member, ctx) =>
                {
                    return ctx.SafeGetReferenceObject<StructuralLoadCase>(src.LoadCaseName);
                }));
        }
    }
}
