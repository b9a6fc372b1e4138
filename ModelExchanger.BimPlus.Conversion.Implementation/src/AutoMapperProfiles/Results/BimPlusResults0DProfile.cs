/*
 * Maps zero-dimensional node displacement results between the analysis data model and the BimPlus
 * models, in both directions. The result maps turn the load type name and member name into BimPlus
 * Guids by looking up reference objects through the AutoMapper resolution context, so those
 * objects must be reachable from the context while mapping. The magnitude maps turn UnitsNet
 * quantities into plain millimetre and milliradian numbers and, in the reverse map, build the
 * quantities again from those numbers.
 */
using System;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD.Magnitudes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;
using GarveNor.Extensions;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Results
{
    public class BimPlusResults0DProfile : Profile
    {
        public BimPlusResults0DProfile()
        {

            // Include lets a DisplacementInNodes0D mapped through the base types use its own
            // derived map.
            CreateMap<Result0DBase, BimPlusResult0DBase>()
                .Include<DisplacementInNodes0D, BimPlusDisplacementInNodes0D>()
                .ForMember(destination => destination.LoadTypeId, opt =>
                 {
                     opt.MapFrom((source, destination, material, context) =>
                      {
                          return GetLoadId(context, source.LoadTypeName);
                      });
                 })
                .ForMember(destination => destination.MemberId, opt =>
                {
                    opt.MapFrom((source, destination, material, context) =>
                    {
                        return GeMemberId(context, source.MemberName);
                    });
                }).ReverseMap();

            // Repeats the load and member Guid lookups so the derived map fills both Ids itself.
            CreateMap<DisplacementInNodes0D, BimPlusDisplacementInNodes0D>()
                .ForMember(destination => destination.LoadTypeId, opt =>
                {
                    opt.MapFrom((source, destination, material, context) =>
                    {
                        return GetLoadId(context, source.LoadTypeName);
                    });
                })
                .ForMember(destination => destination.MemberId, opt =>
                {
                    opt.MapFrom((source, destination, material, context) =>
                    {
                        return GeMemberId(context, source.MemberName);
                    });
                }).ReverseMap();

            // Include picks the displacement map from the runtime type behind the interface.
            CreateMap<IMagnitude0D, IBimPlusMagnitude0D>()
                .Include<DisplacementMagnitude0D, BimPlusDisplacementMagnitude0D >().ReverseMap();

            // Each quantity becomes a bare number in a fixed unit, e.g. a Ux of 0.0025 m becomes
            // 2.5 and a rotation of 0.001 rad becomes 1.
            CreateMap<DisplacementMagnitude0D, BimPlusDisplacementMagnitude0D>()
                .ForMember(x => x.Ux, opt => opt.MapFrom(x => x.Ux.Millimeters))
                .ForMember(x => x.Uy, opt => opt.MapFrom( x => x.Uy.Millimeters))
                .ForMember(x => x.Uz, opt => opt.MapFrom(x => x.Uz.Millimeters))
                .ForMember(x => x.UTotal, opt => opt.MapFrom(x => x.UTotal.Millimeters))
                .ForMember(x => x.Fix, opt => opt.MapFrom(x => x.Fix.Milliradians))
                .ForMember(x => x.Fiy, opt => opt.MapFrom(x => x.Fiy.Milliradians))
                .ForMember(x => x.Fiz, opt => opt.MapFrom(x => x.Fiz.Milliradians));

            // Written out instead of using ReverseMap because each number must be wrapped back
            // into a quantity with the same units, so 2.5 becomes a Length of 2.5 mm.
            CreateMap<BimPlusDisplacementMagnitude0D, DisplacementMagnitude0D>()
                .ForMember(x => x.Ux, opt => opt.MapFrom(x => Length.FromMillimeters(x.Ux)))
                .ForMember(x => x.Uy, opt => opt.MapFrom(x => Length.FromMillimeters(x.Uy)))
                .ForMember(x => x.Uz, opt => opt.MapFrom(x => Length.FromMillimeters(x.Uz)))
                .ForMember(x => x.UTotal, opt => opt.MapFrom(x => Length.FromMillimeters(x.UTotal)))
                .ForMember(x => x.Fix, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fix)))
                .ForMember(x => x.Fiy, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fiy)))
                .ForMember(x => x.Fiz, opt => opt.MapFrom(x => Angle.FromMilliradians(x.Fiz)));
        }


        /// <summary>
        /// Looks for a load case first and only then a load combination, so a load case wins when
        /// both share a name. Returns null when neither is found.
        /// </summary>
        private Guid? GetLoadId(ResolutionContext context, string? loadName)
        {
            var loadCase = context.SafeGetReferenceObject<BimPlusStructuralLoadCase>(loadName);
            if (loadCase == null)
                return context.SafeGetReferenceObject<BimPlusStructuralLoadCombination>(loadName)?.Id;

            return loadCase.Id;
        }

        /// <summary>
        /// Works like GetLoadId: a curve member is looked up before a curve member rib of the same
        /// name. The local named loadCase holds the member.
        /// </summary>
        private Guid? GeMemberId(ResolutionContext context, string? memberName)
        {
            var loadCase = context.SafeGetReferenceObject<BimPlusStructuralCurveMember>(memberName);
            if (loadCase == null)
                return context.SafeGetReferenceObject<BimPlusStructuralCurveMemberRib>(memberName)?.Id;

            return loadCase.Id;
        }
    }
}
