using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusRelConnectsStructuralMemberMappingProfile : Profile
    {
        /// <summary>
        /// Both directions resolve the connected member by name through the mapping context. That
        /// curve member must already be converted and registered under the same name, or the link
        /// cannot be resolved. Translation and rotation units must stay the same in both maps, or
        /// values drift by a scale factor on each round trip.
        /// </summary>
        public BimPlusRelConnectsStructuralMemberMappingProfile()
        {
            // Outbound direction: each present constraint sends only its stiffness, as a plain
            // number in MN/m for translations and MN·m/rad for rotations, so 2500 kN/m is written
            // as 2.5. A missing constraint stays null. Stiffness.Value is read without a check, so
            // a constraint whose stiffness is null throws here.
            CreateMap<RelConnectsStructuralMember,
                    BimPlusRelConnectsStructuralMember>()
                .ForMember(x => x.TranslationXStiffness, opt => opt.MapFrom(x => x.TranslationX != null ? x.TranslationX.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.TranslationYStiffness, opt => opt.MapFrom(x => x.TranslationY != null ? x.TranslationY.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.TranslationZStiffness, opt => opt.MapFrom(x => x.TranslationZ != null ? x.TranslationZ.Stiffness.Value.MeganewtonsPerMeter : (double?)null))
                .ForMember(x => x.RotationXStiffness, opt => opt.MapFrom(x => x.RotationX != null ? x.RotationX.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.RotationYStiffness, opt => opt.MapFrom(x => x.RotationY != null ? x.RotationY.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.RotationZStiffness, opt => opt.MapFrom(x => x.RotationZ != null ? x.RotationZ.Stiffness.Value.MeganewtonMetersPerRadian : (double?)null))
                .ForMember(x => x.Member, 
                    opt => opt.MapFrom<BimPlusStructuralCurveMember>((source, dest, member, ctx) => 
                        ctx.GetReferenceObject<BimPlusStructuralCurveMember>(source.Member.Name)));

            // Reverse direction: a null stiffness yields no constraint. Otherwise the number is
            // read as MN/m or MN·m/rad and wrapped in a constraint with the fixed value 1, e.g.
            // 2.5 becomes a 2.5 MN/m constraint.
            CreateMap<BimPlusRelConnectsStructuralMember,
                    RelConnectsStructuralMember>()
                .ForMember(x => x.Member,
                    opt => opt.MapFrom<StructuralCurveMember>((source, dest, member, ctx) =>
                        ctx.GetReferenceObject<StructuralCurveMember>(source.MemberName)))
                .ForMember(x => x.TranslationX, opt => opt.MapFrom(x => x.TranslationXStiffness != default(double?) ? new Constraint<ForcePerLength?>(x.TranslationXType, UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(x.TranslationXStiffness.Value)) : null))
                .ForMember(x => x.TranslationY, opt => opt.MapFrom(x => x.TranslationYStiffness != default(double?) ? new Constraint<ForcePerLength?>(x.TranslationYType, UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(x.TranslationYStiffness.Value)) : null))
                .ForMember(x => x.TranslationZ, opt => opt.MapFrom(x => x.TranslationZStiffness != default(double?) ? new Constraint<ForcePerLength?>(x.TranslationZType, UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(x.TranslationZStiffness.Value)) : null))
                .ForMember(x => x.RotationX, opt => opt.MapFrom(x => x.RotationXStiffness != default(double?) ? new Constraint<RotationalStiffness?>(x.RotationXType, UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(x.RotationXStiffness.Value)) : null))
                .ForMember(x => x.RotationY, opt => opt.MapFrom(x => x.RotationYStiffness != default(double?) ? new Constraint<RotationalStiffness?>(x.RotationYType, UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(x.RotationYStiffness.Value)) : null))
                .ForMember(x => x.RotationZ, opt => opt.MapFrom(x => x.RotationZStiffness != default(double?) ? new Constraint<RotationalStiffness?>(x.RotationZType, UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(x.RotationZStiffness.Value)) : null));
        }
    }
}
