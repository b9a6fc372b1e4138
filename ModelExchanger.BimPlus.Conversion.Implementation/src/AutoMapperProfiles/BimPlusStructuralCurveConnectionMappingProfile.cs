/*
 * Maps structural curve connections between the analysis model and the BimPlus model in both
 * directions, as an AutoMapper profile. Linked curve members and member ribs are not copied. They
 * are fetched by name from the resolution context, and their names travel alongside them.
 * Translation stiffness is held as a UnitsNet pressure on the analysis side and as a nullable
 * double in MN/m² on the BimPlus side.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System.Linq;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralCurveConnectionMappingProfile : Profile
    {
        public BimPlusStructuralCurveConnectionMappingProfile()
        {
            #region Mapping from AnalysisModel to BimPlus

            this.CreateMap<StructuralCurveConnection, BimPlusStructuralCurveConnection>()
                .ForMember(m => m.ReferenceMember, opt =>
               {
                   // The member is looked up by its name through the mapping context instead of
                   // being mapped, and a null Member passes a null name to the lookup.
                   opt.MapFrom<BimPlusStructuralCurveMember>((source, d, m, context) => context.SafeGetReferenceObject<BimPlusStructuralCurveMember>(source.Member?.Name));
               })
                .ForMember(m => m.ReferenceMemberName, opt =>
                {
                    opt.MapFrom(x => x.Member != null ? x.Member.Name : null);
                })
                .ForMember(m => m.ReferenceMemberRib, opt =>
                {
                    opt.MapFrom<BimPlusStructuralCurveMemberRib>((source, d, m, context) => context.SafeGetReferenceObject<BimPlusStructuralCurveMemberRib>(source.MemberRib?.Name));
                })
                .ForMember(m => m.ReferenceMemberRibName, opt =>
                {
                    opt.MapFrom(x => x.MemberRib != null ? x.MemberRib.Name : null);
                })
                .ForMember(m => m.TranslationXStiffness, opt =>
                {
                    // The pressure is flattened to MN/m², so 2,500,000 Pa becomes 2.5, and a
                    // missing stiffness stays null rather than becoming 0.
                    opt.MapFrom(src => (src.TranslationX.Stiffness != null) ? src.TranslationX.Stiffness.Value.MeganewtonsPerSquareMeter : (double?)null);
                })
                .ForMember(m => m.TranslationYStiffness, opt =>
                {
                    opt.MapFrom(src => (src.TranslationY.Stiffness != null) ? src.TranslationY.Stiffness.Value.MeganewtonsPerSquareMeter : (double?)null);
                })
                .ForMember(m => m.TranslationZStiffness, opt =>
                {
                    opt.MapFrom(src => (src.TranslationZ.Stiffness != null) ? src.TranslationZ.Stiffness.Value.MeganewtonsPerSquareMeter : (double?)null);
                })
                .ReverseMap()
                .ForMember(m => m.Member, opt =>
                {
                    // This direction has only the stored name to go on, so the member is resolved
                    // by that name through the context.
                    opt.MapFrom<StructuralCurveMember>((source, d, m, context) => context.SafeGetReferenceObject<StructuralCurveMember>(source.ReferenceMemberName));
                })
                .ForMember(m => m.MemberRib, opt =>
                {
                    opt.MapFrom<StructuralCurveMemberRib>((source, d, m, context) => context.SafeGetReferenceObject<StructuralCurveMemberRib>(source.ReferenceMemberRibName));
                })
                .ForPath(m => m.TranslationX.Stiffness, opt => { opt.MapFrom(src => src.TranslationXStiffness == null ? (Pressure?)null : new Pressure(src.TranslationXStiffness.Value, PressureUnit.MeganewtonPerSquareMeter)); })
                .ForPath(m => m.TranslationY.Stiffness, opt => { opt.MapFrom(src => src.TranslationYStiffness == null ? (Pressure?)null : new Pressure(src.TranslationYStiffness.Value, PressureUnit.MeganewtonPerSquareMeter)); })
                .ForPath(m => m.TranslationZ.Stiffness, opt => { opt.MapFrom(src => src.TranslationZStiffness == null ? (Pressure?)null : new Pressure(src.TranslationZStiffness.Value, PressureUnit.MeganewtonPerSquareMeter)); });

            #endregion
        }
    }
}
