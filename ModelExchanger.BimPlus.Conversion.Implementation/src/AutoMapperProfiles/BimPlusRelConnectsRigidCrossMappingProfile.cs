/*
 * Maps rigid cross connections both ways between the analysis model and the BimPlus model with
 * AutoMapper. Going to BimPlus, each axis's resistance becomes a plain double, and the master and
 * slave curve members are passed by name to GetReferenceObject on the mapping context. Coming
 * back, each axis's type, stiffness and resistance doubles are rebuilt into a typed Constraint.
 * Both directions use the same mega-scale units, so a resistance of 2.5 MN is stored as 2.5 and
 * read back as 2.5 MN.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
  using AutoMapper;
  using GarveNor.Extensions;
  using ModelExchanger.AnalysisDataModel.Enums;
  using ModelExchanger.AnalysisDataModel.StructuralElements;
  using ModelExchanger.AnalysisDataModel.Subtypes;
  using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
  using UnitsNet;

  public sealed class BimPlusRelConnectsRigidCrossMappingProfile : Profile
  {
    public BimPlusRelConnectsRigidCrossMappingProfile()
    {
      // Each member link is resolved from the source member's Name, so Member1DMaster and
      // Member1DSlave must be non-null when this map runs.
      this.CreateMap<RelConnectsRigidCross, BimPlusRelConnectsRigidCross>()
        .ForMember(instance => instance.Member1DMaster, opt => opt.MapFrom((src, dest, member, ctx) => ctx.GetReferenceObject<BimPlusStructuralCurveMember>(src.Member1DMaster.Name)))
        .ForMember(instance => instance.Member1DSlave, opt => opt.MapFrom((src, dest, member, ctx) => ctx.GetReferenceObject<BimPlusStructuralCurveMember>(src.Member1DSlave.Name)))       
        .ForMember(instance => instance.TranslationXResistance, opt => opt.MapFrom(src => this.GetTranslationResistanceValue(src.TranslationX.Resistance)))
        .ForMember(instance => instance.TranslationYResistance, opt => opt.MapFrom(src => this.GetTranslationResistanceValue(src.TranslationY.Resistance)))
        .ForMember(instance => instance.TranslationZResistance, opt => opt.MapFrom(src => this.GetTranslationResistanceValue(src.TranslationZ.Resistance)))
        .ForMember(instance => instance.RotationXResistance, opt => opt.MapFrom(src => this.GetRotationResistanceValue(src.RotationX.Resistance)))
        .ForMember(instance => instance.RotationYResistance, opt => opt.MapFrom(src => this.GetRotationResistanceValue(src.RotationY.Resistance)))
        .ForMember(instance => instance.RotationZResistance, opt => opt.MapFrom(src => this.GetRotationResistanceValue(src.RotationZ.Resistance)))
        .AddDestinationItemToDictionary(null);
        

      // Each axis takes three separate BimPlus values and combines them into one Constraint. The
      // member links are resolved from the stored name strings rather than from objects.
      this.CreateMap<BimPlusRelConnectsRigidCross, RelConnectsRigidCross>()
        .ForMember(instance => instance.TranslationX, opt => opt.MapFrom(src => this.CreateTranslationConstraint(src.TranslationXType, src.TranslationXStiffness, src.TranslationXResistance)))
        .ForMember(instance => instance.TranslationY, opt => opt.MapFrom(src => this.CreateTranslationConstraint(src.TranslationYType, src.TranslationYStiffness, src.TranslationYResistance)))
        .ForMember(instance => instance.TranslationZ, opt => opt.MapFrom(src => this.CreateTranslationConstraint(src.TranslationZType, src.TranslationZStiffness, src.TranslationZResistance)))
        .ForMember(instance => instance.RotationX, opt => opt.MapFrom(src => this.CreateRotationConstraint(src.RotationXType, src.RotationXStiffness, src.RotationXResistance)))
        .ForMember(instance => instance.RotationY, opt => opt.MapFrom(src => this.CreateRotationConstraint(src.RotationYType, src.RotationYStiffness, src.RotationYResistance)))
        .ForMember(instance => instance.RotationZ, opt => opt.MapFrom(src => this.CreateRotationConstraint(src.RotationZType, src.RotationZStiffness, src.RotationZResistance)))
        .ForMember(instance => instance.Member1DMaster, opt => opt.MapFrom((src, dest, member, ctx) => ctx.GetReferenceObject<StructuralCurveMember>(src.Member1DMasterName)))
        .ForMember(instance => instance.Member1DSlave, opt => opt.MapFrom((src, dest, member, ctx) => ctx.GetReferenceObject<StructuralCurveMember>(src.Member1DSlaveName)))
        .AddDestinationItemToDictionary(null);
    }

    /// <summary>
    /// A missing resistance stays null and is not turned into zero. Otherwise the force is
    /// expressed in meganewtons, so 1500 N becomes 0.0015.
    /// </summary>
    private double? GetTranslationResistanceValue(Force? value)
    {
      if (value == null)
      {
        return null;
      }

      return value.Value.Meganewtons;
    }

    /// <summary>
    /// Works like the translation case, but a torque is expressed in meganewton-metres, so 2000 N·m
    /// becomes 0.002.
    /// </summary>
    private double? GetRotationResistanceValue(Torque? value)
    {
      if (value == null)
      {
        return null;
      }

      return value.Value.MeganewtonMeters;
    }

    /// <summary>
    /// Stiffness is read as MN/m and resistance as MN, and each one may be null on its own. The
    /// resistance unit must stay the same as in GetTranslationResistanceValue so values survive a
    /// round trip.
    /// </summary>
    private Constraint<ForcePerLength?, Force?> CreateTranslationConstraint(ConstraintType type, double? stiffness, double? resistance)
    {
      return new Constraint<ForcePerLength?, Force?>(type, stiffness == null ? null : (ForcePerLength?)ForcePerLength.FromMeganewtonsPerMeter(stiffness.Value), resistance == null ? null : (Force?)Force.FromMeganewtons(resistance.Value));
    }

    /// <summary>
    /// Stiffness is read as MN·m/rad and resistance as MN·m. The resistance unit mirrors
    /// GetRotationResistanceValue.
    /// </summary>
    private Constraint<RotationalStiffness?, Torque?> CreateRotationConstraint(ConstraintType type, double? stiffness, double? resistance)
    {
      return new Constraint<RotationalStiffness?, Torque?>(type, stiffness == null ? null : (RotationalStiffness?)RotationalStiffness.FromMeganewtonMetersPerRadian(stiffness.Value), resistance == null ? null : (Torque?)Torque.FromMeganewtonMeters(resistance.Value));
    }
  }
}
