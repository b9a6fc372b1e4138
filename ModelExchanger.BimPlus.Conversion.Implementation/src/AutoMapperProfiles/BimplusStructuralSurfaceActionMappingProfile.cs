/*
 * Defines AutoMapper maps both ways between the analysis model's surface action and the BimPlus
 * surface action. Going out, the single 2D member reference is routed by thickness to either a
 * constant or a varying member link, and region and distribution references are looked up by name
 * through the mapping context. The force action kind is derived from which reference is present.
 * Coming back, stored names are resolved through the context into references, with the varying
 * member name taking precedence.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using Convert = GarveNor.Convert;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralSurfaceActionMappingProfile : Profile
    {
        /// <summary>
        /// All maps are registered once here, when AutoMapper builds its configuration from this
        /// profile.
        /// </summary>
        public BimPlusStructuralSurfaceActionMappingProfile()
        {
            CreateMap<AnalysisDataModel.Loads.StructuralSurfaceAction,
                    BimPlusStructuralSurfaceAction>()
            .ForMember(d => d.LoadCase, opt =>
            {
                // Dereferences source.LoadCase directly, so a source action must carry a load
                // case; the BimPlus load case is found by that load case's name.
                opt.MapFrom(
                    (source, d, m, context) => context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name));
            })
            .ForMember(d => d.Member2D, opt =>
            {
                opt.MapFrom((source, d, m, context) =>
                {
                    // Only members with constant thickness go to Member2D; a member with varying
                    // thickness yields null here and is set on Member2DVarying instead.
                    if (source.Member2DReference == null || !source.Member2DReference.Thickness.IsConstantThickness())
                    {
                        return null;
                    }

                    return context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2DReference.Name);
                });
            })
            .ForMember(d => d.Member2DVarying, opt =>
            {
                opt.MapFrom((source, d, m, ctx) =>
                {
                    // Mirrors the Member2D check with the opposite thickness test, so at most one
                    // of Member2D and Member2DVarying is set.
                    if (source.Member2DReference == null || source.Member2DReference.Thickness.IsConstantThickness())
                    {
                        return null;
                    }

                    return ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(source.Member2DReference.Name);
                });
            })
            .ForMember(d => d.Member2DRegion, opt =>
            {
                opt.MapFrom((source, d, m, context) =>
                {
                    // With no region reference the null-conditional passes a null name, and the
                    // safe lookup is relied on to handle it.
                    return context.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberRegion>(source.Member2DRegionReference?.Name);
                });
            })
            .ForMember(d => d.Member2DDistribution, opt =>
            {
                opt.MapFrom((src, dst, member, ctx) =>
                {
                       // Follows the same pattern as the region lookup, but for the distribution
                       // reference.
                       return ctx.SafeGetReferenceObject<BimPlusStructuralSurfaceActionDistribution>(src.Member2DDistributionReference?.Name);
                });
            })
            .ForMember(x => x.Member2DName, opt => opt.MapFrom(x => x.Member2DReference != null && x.Member2DReference.Thickness.IsConstantThickness() ? x.Member2DReference.Name : null))
            .ForMember(x => x.Member2DVaryingName, opt => opt.MapFrom(x => x.Member2DReference != null && !x.Member2DReference.Thickness.IsConstantThickness() ? x.Member2DReference.Name : null))
            .ForMember(x => x.Member2DRegionName, opt => opt.MapFrom(x => x.Member2DRegionReference != null ? x.Member2DRegionReference.Name : null))
            .ForMember(x => x.Member2DDistributionName, opt => opt.MapFrom(src => src.Member2DDistributionReference != null ? src.Member2DDistributionReference.Name : null))
            .ForMember(x => x.Type, opt => opt.MapFrom(x => x.Type.Value))
            .ForMember(x => x.TypeOther, opt => opt.Ignore())
            .ForMember(x => x.ForceAction, opt => opt.MapFrom((src, dest) =>
            {
                // The checks run in priority order, member, then region, then distribution, so an
                // action with both a member and a region reference maps as On2DMember.
                if (src.Member2DReference != null)
                {
                    return BimPlusSurfaceForceAction.On2DMember;

                }

                if (src.Member2DRegionReference != null)
                {
                    return BimPlusSurfaceForceAction.On2DMemberRegion;
                }

                if (src.Member2DDistributionReference != null)
                {
                    return BimPlusSurfaceForceAction.On2DMemberDistribution;
                }
                // Reached only when none of the three references is set.
                throw new ArgumentOutOfRangeException("ForceAction",
                    $"The current kind of referencing for {nameof(AnalysisDataModel.Loads.StructuralSurfaceAction)} is not supported by the bimplus module.");
            }));

            // In the reverse map, a Type value that Convert.ToEnum cannot turn into ActionLoadType
            // falls back to Standard.
            CreateMap<BimPlusStructuralSurfaceAction, AnalysisDataModel.Loads.StructuralSurfaceAction>()
              .ForMember(x => x.Type, opt => opt.MapFrom(x => Convert.ToEnum<ActionLoadType>(x.Type, ActionLoadType.Standard)) )
              .ForMember(d => d.LoadCase, opt =>
              {
                  // Uses the stored LoadCaseName, not a nested object, to find the analysis load
                  // case.
                  opt.MapFrom(
                      (source, d, m, context) => context.GetReferenceObject<AnalysisDataModel.Loads.StructuralLoadCase>(source.LoadCaseName));
              })
              .ForMember(d => d.Member2DReference,
                  opt =>
                  {
                      opt.MapFrom((source, d, m, context) =>
                      {
                          // An empty or whitespace varying name falls back to the constant name;
                          // for example, Member2DVaryingName "" with Member2DName "S1" looks up
                          // "S1".
                          string relevantName = string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? source.Member2DName : source.Member2DVaryingName;
                          return context.SafeGetReferenceObject<AnalysisDataModel.StructuralElements.StructuralSurfaceMember>(relevantName);
                      });
                  })
              .ForMember(d => d.Member2DRegionReference, opt =>
              {
                  // Region and distribution names may be null when the action was not attached
                  // that way, hence the safe lookup.
                  opt.MapFrom((source, d, m, context) => context.SafeGetReferenceObject<AnalysisDataModel.StructuralElements.StructuralSurfaceMemberRegion>(source.Member2DRegionName));
              })
              .ForMember(d => d.Member2DDistributionReference, opt =>
              {
                  opt.MapFrom((source, d, m, context) => context.SafeGetReferenceObject<AnalysisDataModel.Loads.StructuralSurfaceActionDistribution>(source.Member2DDistributionName));
              });
        }
    }
}
