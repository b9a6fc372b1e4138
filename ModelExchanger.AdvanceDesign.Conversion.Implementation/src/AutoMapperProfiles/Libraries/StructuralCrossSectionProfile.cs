/*
 * Converts an Advance Design cross-section into the analysis model's StructuralCrossSection
 * hierarchy through AutoMapper. The base map sets the shared members and, through Include, passes
 * that setup to three subtype maps. Its ConstructUsing hook picks the subtype from
 * CrossSectionType and maps the source into it with the same mapper. Callers therefore map to the
 * base type and receive a manufactured, parametric or general instance.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Resolvers;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Libraries;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles.Libraries
{
    public sealed class StructuralCrossSectionProfile : Profile
    {
        public StructuralCrossSectionProfile()
        {
            // Member validation is off for this map, so unmapped destination members raise no
            // configuration error. Each mapping gives a fresh Guid as Id. CrossSectionalProperties
            // always starts as a new empty instance and is never read from the source.
            CreateMap<AdvanceDesignStructuralCrossSection, StructuralCrossSection>()
                .ValidateMemberList(MemberList.None)
                .ForMember(dest => dest.Id,
                    opt => opt.MapFrom(src => System.Guid.NewGuid()))
                .ForMember(dest => dest.CrossSectionalProperties,
                    opt => opt.MapFrom(src => new CrossSectionalProperties()))
                .ForMember(dest => dest.Material,
                    opt => opt.MapFrom
                        <AnalysisDataModel.Libraries.StructuralMaterial>((src, dest, destMember, context)
                            => context.GetReferenceObject<AnalysisDataModel.Libraries.StructuralMaterial>(src.Material)))
                .ForMember(dest => dest.StructuralName,
                    opt => opt.Ignore())
                .Include<AdvanceDesignStructuralCrossSection, StructuralManufacturedCrossSection>()
                .Include<AdvanceDesignStructuralCrossSection, StructuralParametricCrossSection>()
                .Include<AdvanceDesignStructuralCrossSection, StructuralGeneralCrossSection>()
                .ConstructUsing((source, context) => ConstructCrossSection(source, context))
                .AddDestinationItemToDictionary(null);

            // DescriptionId is left unset on manufactured sections; their other members come from
            // name matching plus the setup inherited from the base map.
            CreateMap<AdvanceDesignStructuralCrossSection, StructuralManufacturedCrossSection>()
                .ForMember(dest => dest.DescriptionId,
                    opt => opt.Ignore());

            CreateMap<AdvanceDesignStructuralCrossSection, StructuralParametricCrossSection>();

            // General sections take Definition from the composite-definition resolver rather than
            // by name matching.
            CreateMap<AdvanceDesignStructuralCrossSection, StructuralGeneralCrossSection>()
                .ForMember(dest => dest.Definition,
                    opt => opt.MapFrom<AdvanceDesignStructuralCrossSectionToCompositeDefinitionResolver>());
        }

        /// <summary>
        /// Builds the subtype that matches CrossSectionType. Each branch maps in the caller's
        /// resolution context (AutoMapper 10), so the nested mapping resolves references from the
        /// same reference dictionary. Any type outside Manufactured, Parametric and General
        /// throws NotSupportedException instead of producing a bare base object.
        /// </summary>
        private StructuralCrossSection ConstructCrossSection(AdvanceDesignStructuralCrossSection source,
            ResolutionContext context)
        {
            StructuralCrossSection destCrossSection;
            // For example, a source with CrossSectionType.Parametric goes through the parametric
            // map and comes back as a StructuralParametricCrossSection. A type with no case
            // reaches the default, which throws, so the mapping call fails.
            switch (source.CrossSectionType)
            {
                case CrossSectionType.Manufactured:
                    destCrossSection = context.Mapper.Map<StructuralManufacturedCrossSection>(source);
                    break;
                case CrossSectionType.Parametric:
                    destCrossSection = context.Mapper.Map<StructuralParametricCrossSection>(source);
                    break;
                case CrossSectionType.General:
                    destCrossSection = context.Mapper.Map<StructuralGeneralCrossSection>(source);
                    break;
                default:
                    throw new System.NotSupportedException($"Cross section type '{source.CrossSectionType}' is not supported");
            }

            return destCrossSection;
        }
    }
}
