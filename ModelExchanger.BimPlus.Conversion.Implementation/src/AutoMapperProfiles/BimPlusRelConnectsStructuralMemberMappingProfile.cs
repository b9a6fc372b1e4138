/*
 * Defines the AutoMapper conversions in both directions between a structural member connection of
 * the analysis model and its BimPlus counterpart. The six constraint directions each get their own
 * member mapping: three translations in linear stiffness units and three rotations in rotational
 * stiffness units. The connected curve member is not mapped as a nested object. In each direction
 * it is looked up by name through the mapping context with GetReferenceObject, reading Member.Name
 * outbound and MemberName inbound.
 */
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.BimPlus.Conversion.Implementation.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// As an AutoMapper Profile, it contributes the maps declared in its constructor once it is
    /// added to a mapper configuration, and it holds no other state.
    /// </summary>
    public class BimPlusRelConnectsStructuralMemberMappingProfile : Profile
    {
        /// <summary>
        /// Registers both maps. Members not configured here fall back to AutoMapper's own name
        /// matching, so a property with the same name and a compatible type on both sides is copied
        /// without a ForMember entry. Translations and rotations differ only in the unit property
        /// read outbound, or in the helper called inbound: linear for translations, rotational for
        /// rotations.
        /// </summary>
        public BimPlusRelConnectsStructuralMemberMappingProfile()
        {
            // Outbound direction: each present constraint sends only its stiffness, as a plain
            // number in MN/m for translations and MN·m/rad for rotations, so 2500 kN/m is written
            // as 2.5. A missing constraint or stiffness stays null.
            CreateMap<RelConnectsStructuralMember,
                    BimPlusRelConnectsStructuralMember>()
                .ForMember(x => x.TranslationXStiffness, opt => opt.MapFrom(x => x.TranslationX != null && x.TranslationX.Stiffness != null ? x.TranslationX.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.TranslationYStiffness, opt => opt.MapFrom(x => x.TranslationY != null && x.TranslationY.Stiffness != null ? x.TranslationY.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.TranslationZStiffness, opt => opt.MapFrom(x => x.TranslationZ != null && x.TranslationZ.Stiffness != null ? x.TranslationZ.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.RotationXStiffness, opt => opt.MapFrom(x => x.RotationX != null && x.RotationX.Stiffness != null ? x.RotationX.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.RotationYStiffness, opt => opt.MapFrom(x => x.RotationY != null && x.RotationY.Stiffness != null ? x.RotationY.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.RotationZStiffness, opt => opt.MapFrom(x => x.RotationZ != null && x.RotationZ.Stiffness != null ? x.RotationZ.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.Member, 
                    opt => opt.MapFrom<BimPlusStructuralCurveMember>((source, dest, member, ctx) => 
                        ctx.GetReferenceObject<BimPlusStructuralCurveMember>(source.Member.Name)));

            // Reverse direction: each constraint gets its type back, and its stiffness read as MN/m
            // or MN·m/rad (2.5 becomes a 2.5 MN/m constraint); a null stiffness stays null.
            CreateMap<BimPlusRelConnectsStructuralMember,
                    RelConnectsStructuralMember>()
                .ForMember(x => x.Member,
                    opt => opt.MapFrom<StructuralCurveMember>((source, dest, member, ctx) =>
                        ctx.GetReferenceObject<StructuralCurveMember>(source.MemberName)))
                .ForMember(x => x.TranslationX, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationXType, x => x.TranslationXStiffness))
                .ForMember(x => x.TranslationY, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationYType, x => x.TranslationYStiffness))
                .ForMember(x => x.TranslationZ, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationZType, x => x.TranslationZStiffness))
                .ForMember(x => x.RotationX, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationXType, x => x.RotationXStiffness))
                .ForMember(x => x.RotationY, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationYType, x => x.RotationYStiffness))
                .ForMember(x => x.RotationZ, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationZType, x => x.RotationZStiffness));
        }
    }
}
