/*
 * Converts thermal surface loads between the analysis data model and the BimPlus model, in both
 * directions. Linked members, regions and load cases are not copied; each is looked up by name
 * from the mapping context. The BimPlus side splits the linked surface member into a
 * constant-thickness slot and a varying-thickness slot, and the reverse map folds them back into
 * one member.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class BimPlusStructuralSurfaceActionThermalMappingProfile : Profile
    {
        public BimPlusStructuralSurfaceActionThermalMappingProfile()
        {
            // Analysis to BimPlus: the thickness test makes the four member fields exclusive. For
            // example, a constant-thickness member "S1" fills Member2D and Member2DName with S1
            // and leaves both varying fields null, while a varying-thickness member does the
            // reverse.
            CreateMap<AnalysisDataModel.Loads.StructuralSurfaceActionThermal, BimPlusStructuralSurfaceActionThermal>()
                .ForMember(d => d.Member2D, opt => opt.MapFrom<BimPlusStructuralSurfaceMember>((source, d, m, context) =>
                {
                    // This returns null for a missing member or for one whose thickness varies, so
                    // in those cases only the varying slot is filled.
                    if (source.Member2D == null || !source.Member2D.Thickness.IsConstantThickness())
                        return null;
                    return context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D.Name);
                }))
                .ForMember(d => d.Member2DVarying, opt => opt.MapFrom<BimPlusStructuralSurfaceMemberVarying>((source, d, m, ctx) =>
                {
                    if (source.Member2D == null || source.Member2D.Thickness.IsConstantThickness())
                        return null;
                    return ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(source.Member2D.Name);
                }))
                .ForMember(x => x.Member2DName, opt => opt.MapFrom(x => x.Member2D != null && x.Member2D.Thickness.IsConstantThickness() ? x.Member2D.Name : null))
                .ForMember(x => x.Member2DVaryingName, opt => opt.MapFrom(x => x.Member2D != null && !x.Member2D.Thickness.IsConstantThickness() ? x.Member2D.Name : null))
                .ForMember(destination => destination.Member2DRegion, opt => opt.MapFrom<BimPlusStructuralSurfaceMemberRegion>((src, dest, member, ctx) =>
                 {
                     // The null-conditional lets a surface action with no region pass a null name
                     // to the lookup.
                     return ctx.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberRegion>(src.Member2DRegion?.Name);
                 }))
                .ForMember(destination => destination.LoadCase, opt => opt.MapFrom<BimPlusStructuralLoadCase>((src, dest, member, ctx) =>
                 {
                     return ctx.GetReferenceObject<BimPlusStructuralLoadCase>(src.LoadCase.Name);
                 }));

            // BimPlus to analysis: both member slots collapse back into the single Member2D.
            CreateMap<BimPlusStructuralSurfaceActionThermal, AnalysisDataModel.Loads.StructuralSurfaceActionThermal>()
                .ForMember(d => d.Member2D, opt => opt.MapFrom<AnalysisDataModel.StructuralElements.StructuralSurfaceMember>((source, d, m, context) =>
                {
                    // A non-blank varying name wins, so a Member2DVaryingName of "S2" picks S2. An
                    // empty or whitespace varying name falls back to Member2DName.
                    string name = string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? source.Member2DName : source.Member2DVaryingName;
                    return context.SafeGetReferenceObject<AnalysisDataModel.StructuralElements.StructuralSurfaceMember>(name);
                }))
                .ForMember(destination => destination.Member2DRegion, opt => opt.MapFrom<AnalysisDataModel.StructuralElements.StructuralSurfaceMemberRegion>((src, dest, member, ctx) =>
                 {
                     return ctx.SafeGetReferenceObject<AnalysisDataModel.StructuralElements.StructuralSurfaceMemberRegion>(src.Member2DRegionName);
                 }))
                .ForMember(destination => destination.LoadCase, opt => opt.MapFrom<AnalysisDataModel.Loads.StructuralLoadCase>((src, dest, member, ctx) =>
                 {
                     // The load case is resolved from the stored name, matching the name-based
                     // lookup in the forward map.
                     return ctx.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCase>(src.LoadCaseName);
                 }));
        }
    }
}
