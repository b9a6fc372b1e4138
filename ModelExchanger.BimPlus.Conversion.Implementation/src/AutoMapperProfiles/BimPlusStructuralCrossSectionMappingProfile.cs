/*
 * Configures AutoMapper conversions in both directions between the analysis model's cross sections
 * and one BimPlus cross section record. On export, every subtype maps to that one record type. The
 * base map resolves the material and converts the section properties to SI numbers, and each
 * subtype map decides which catalogue, parameter and shape fields are carried. On import, one
 * record becomes a concrete subtype: ConstructCrossSection picks it from CrossSectionType and maps
 * the record again through that subtype's map. MapCrossSectionalProperties rebuilds the
 * unit-bearing properties. The material is looked up by name through the resolution context in
 * both directions.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.BimPlus.Conversion.Implementation.Converters;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;
using System;
using UnitsNet;
using CrossSectionalProperties = ModelExchanger.Shared.Models.Libraries.CrossSectionalProperties;
using StructuralCrossSection = ModelExchanger.AnalysisDataModel.Libraries.StructuralCrossSection;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// An AutoMapper profile that holds both mapping directions, with all configuration done in the
    /// constructor and two static or private helpers used by the import side.
    /// </summary>
    public sealed class BimPlusStructuralCrossSectionMappingProfile : Profile
    {
        /// <summary>
        /// The export base map validates against source members and the import base map against
        /// destination members, so a member added to StructuralCrossSection has to be mapped or
        /// ignored in both directions before configuration validation passes.
        /// </summary>
        public BimPlusStructuralCrossSectionMappingProfile()
        {
            #region STB to BimPlus

            // Export direction. The Include list routes each subtype to its own map below, and the
            // member settings here apply to all of them. A subtype left out of the list would be
            // mapped with the base settings only.
            CreateMap<StructuralCrossSection, BimPlusStructuralCrossSection>()
                .ValidateMemberList(MemberList.Source)
                .Include<StructuralParametricCrossSection, BimPlusStructuralCrossSection>()
                .Include<StructuralCompoundCrossSection, BimPlusStructuralCrossSection>()
                .Include<StructuralManufacturedCrossSection, BimPlusStructuralCrossSection>()
                .Include<StructuralCombinationCrossSection, BimPlusStructuralCrossSection>()
                .Include<StructuralGeneralCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(dest => dest.Material, opt => opt.MapFrom((source, material, _, context) => context.GetReferenceObject<BimPlusStructuralMaterial>(source.Material.Name)))
                .ForMember(dest => dest.CrossSectionalPropertiesA, opt => opt.MapFrom(source => source.CrossSectionalProperties.A.HasValue ? (double?)source.CrossSectionalProperties.A.Value.SquareMeters : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesIt, opt => opt.MapFrom(source => source.CrossSectionalProperties.It.HasValue ? (double?)source.CrossSectionalProperties.It.Value.MetersToTheFourth : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesIw, opt => opt.MapFrom(source => source.CrossSectionalProperties.Iw.HasValue ? (double?)source.CrossSectionalProperties.Iw.Value.MetersToTheSixth : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesIy, opt => opt.MapFrom(source => source.CrossSectionalProperties.Iy.HasValue ? (double?)source.CrossSectionalProperties.Iy.Value.MetersToTheFourth : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesIz, opt => opt.MapFrom(source => source.CrossSectionalProperties.Iz.HasValue ? (double?)source.CrossSectionalProperties.Iz.Value.MetersToTheFourth : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesWply, opt => opt.MapFrom(source => source.CrossSectionalProperties.Wply.HasValue ? (double?)source.CrossSectionalProperties.Wply.Value.CubicMeters : (double?)null))
                .ForMember(dest => dest.CrossSectionalPropertiesWplz, opt => opt.MapFrom(source => source.CrossSectionalProperties.Wplz.HasValue ? (double?)source.CrossSectionalProperties.Wplz.Value.CubicMeters : (double?)null));


            #endregion

            #region BimPlus to STB

            // Import direction. Material and CrossSectionalProperties are set here, the properties
            // read back in the units the export direction writes them.
            CreateMap<BimPlusStructuralCrossSection, StructuralCrossSection>()
                .ValidateMemberList(MemberList.Destination)
                .Include<BimPlusStructuralCrossSection, StructuralParametricCrossSection>()
                .Include<BimPlusStructuralCrossSection, StructuralCompoundCrossSection>()
                .Include<BimPlusStructuralCrossSection, StructuralManufacturedCrossSection>()
                .Include<BimPlusStructuralCrossSection, StructuralCombinationCrossSection>()
                .Include<BimPlusStructuralCrossSection, StructuralGeneralCrossSection>()
                .ForMember(source => source.Material, opt => opt.MapFrom(
                    (source, destination, material, context) => context.GetReferenceObject<StructuralMaterial>(source.MaterialName)))
                .ForMember(destination => destination.CrossSectionalProperties, opt => opt.MapFrom(source => MapCrossSectionalProperties(source)))
                .ConstructUsing(ConstructCrossSection);

            // Parametric and compound sections carry their shape only through ParametersMm, which
            // the converter fills. The catalogue fields (form code, description id, definition) do
            // not apply to them and are ignored.
            CreateMap<StructuralParametricCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(m => m.ParametersMm, opt => opt.MapFrom<StructuralCrossSectionParametersConverter>())
                .ForMember(m => m.FormCode, opt => opt.Ignore())
                .ForMember(m => m.DescriptionId, opt => opt.Ignore())
                .ForMember(m => m.Definition, opt => opt.Ignore())
                .ForMember(m => m.DefinitionDescription, opt => opt.Ignore())
                .ForMember(m => m.Profile, opt => opt.Ignore());

            // Import of a parametric section: the converter rebuilds Parameters from the record,
            // and the remaining members come by matching names.
            CreateMap<BimPlusStructuralCrossSection, StructuralParametricCrossSection>()
                .ForMember(source => source.Parameters, opt => opt.MapFrom<BimPlusStructuralCrossSectionParametersConverter>());

            // Compound export follows the parametric one, except that Profile is not ignored here
            // and is therefore mapped by name.
            CreateMap<StructuralCompoundCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(m => m.ParametersMm, opt => opt.MapFrom<StructuralCrossSectionParametersConverter>())
                .ForMember(m => m.FormCode, opt => opt.Ignore())
                .ForMember(m => m.DescriptionId, opt => opt.Ignore())
                .ForMember(m => m.Definition, opt => opt.Ignore())
                .ForMember(m => m.DefinitionDescription, opt => opt.Ignore());

            // Compound import rebuilds Parameters through the same converter that parametric
            // import uses.
            CreateMap<BimPlusStructuralCrossSection, StructuralCompoundCrossSection>()
                .ForMember(source => source.Parameters, opt => opt.MapFrom<BimPlusStructuralCrossSectionParametersConverter>());

            // Catalogue codes whose enum value is numerically 0 are written as null rather than as
            // a code. A DescriptionId with underlying value 0 becomes null, while one with value 5
            // is written as 5; FormCode is handled the same way. The Definition is sent as its
            // ToString text.
            CreateMap<StructuralManufacturedCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(source => source.DescriptionId, opt => opt.MapFrom(src => (int)src.DescriptionId == 0 ? null : (DescriptionId?)src.DescriptionId))
                .ForMember(source => source.FormCode, opt => opt.MapFrom(src => (int)src.FormCode == 0 ? null : (FormCode?)src.FormCode))
                .ForMember(m => m.Shape, opt => opt.Ignore())
                .ForMember(m => m.ParametersMm, opt => opt.Ignore())
                .ForMember(destination => destination.DefinitionDescription, opt => opt.MapFrom(source => source.Definition.ToString()));

            // Manufactured import has no member settings of its own: DescriptionId, FormCode and
            // the other fields come back by matching names.
            CreateMap<BimPlusStructuralCrossSection, StructuralManufacturedCrossSection>();

            // Combination sections keep both the catalogue identifiers and the parameter list, but
            // not Shape or Definition.
            CreateMap<StructuralCombinationCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(source => source.DescriptionId, opt => opt.MapFrom(src => (int)src.DescriptionId == 0 ? null : (DescriptionId?)src.DescriptionId))
                .ForMember(source => source.FormCode, opt => opt.MapFrom(src => (int)src.FormCode == 0 ? null : (FormCode?)src.FormCode))
                .ForMember(m => m.ParametersMm, opt => opt.MapFrom<StructuralCrossSectionParametersConverter>())
                .ForMember(m => m.Shape, opt => opt.Ignore())
                .ForMember(m => m.Definition, opt => opt.Ignore())
                .ForMember(m => m.DefinitionDescription, opt => opt.Ignore());

            // Combination import rebuilds Parameters through the converter; the catalogue codes
            // come back by matching names.
            CreateMap<BimPlusStructuralCrossSection, StructuralCombinationCrossSection>()
                .ForMember(source => source.Parameters, opt => opt.MapFrom<BimPlusStructuralCrossSectionParametersConverter>());

            // General sections are carried only by their Definition text; shape, parameters and
            // catalogue codes are ignored.
            CreateMap<StructuralGeneralCrossSection, BimPlusStructuralCrossSection>()
                .ForMember(m => m.Shape, opt => opt.Ignore())
                .ForMember(m => m.ParametersMm, opt => opt.Ignore())
                .ForMember(m => m.FormCode, opt => opt.Ignore())
                .ForMember(m => m.DescriptionId, opt => opt.Ignore())
                .ForMember(destination => destination.DefinitionDescription, opt => opt.MapFrom(source => source.Definition.ToString()));

            // General import maps by matching names only, so the section is rebuilt from the
            // record's same-named fields.
            CreateMap<BimPlusStructuralCrossSection, StructuralGeneralCrossSection>();

            #endregion
        }

        /// <summary>
        /// Reverses the export unit conversion: each nullable number is read as SI units and
        /// wrapped in the matching UnitsNet quantity, and a null number stays null. The result is
        /// always a new object, even when every property is null.
        /// </summary>
        private static CrossSectionalProperties MapCrossSectionalProperties(BimPlusStructuralCrossSection source)
        {
            // Example: an area exported as 50 cm² was written as 0.005, and on import it becomes
            // Area.FromSquareMeters(0.005), which is again 50 cm². An It of 0.0001 becomes 0.0001
            // m⁴, and an Iw value is read as m⁶.
            return new CrossSectionalProperties
            {
                A = source.CrossSectionalPropertiesA.HasValue ? Area.FromSquareMeters(source.CrossSectionalPropertiesA.Value) : (Area?)null,
                It = source.CrossSectionalPropertiesIt.HasValue ? AreaMomentOfInertia.FromMetersToTheFourth(source.CrossSectionalPropertiesIt.Value) : (AreaMomentOfInertia?)null,
                Iw = source.CrossSectionalPropertiesIw.HasValue ? WarpingMomentOfInertia.FromMetersToTheSixth(source.CrossSectionalPropertiesIw.Value) : (WarpingMomentOfInertia?)null,
                Iy = source.CrossSectionalPropertiesIy.HasValue ? AreaMomentOfInertia.FromMetersToTheFourth(source.CrossSectionalPropertiesIy.Value) : (AreaMomentOfInertia?)null,
                Iz = source.CrossSectionalPropertiesIz.HasValue ? AreaMomentOfInertia.FromMetersToTheFourth(source.CrossSectionalPropertiesIz.Value) : (AreaMomentOfInertia?)null,
                Wply = source.CrossSectionalPropertiesWply.HasValue ? Volume.FromCubicMeters(source.CrossSectionalPropertiesWply.Value) : (Volume?)null,
                Wplz = source.CrossSectionalPropertiesWplz.HasValue ? Volume.FromCubicMeters(source.CrossSectionalPropertiesWplz.Value) : (Volume?)null
            };
        }

        /// <summary>
        /// Builds the concrete subtype picked by CrossSectionType by mapping the same source again
        /// through the matching subtype map; the base map then fills Material on the returned
        /// object.
        /// </summary>
        private StructuralCrossSection ConstructCrossSection(BimPlusStructuralCrossSection bimPlusCrossSection, ResolutionContext context)
        {
            // Starts as null so that a type with no matching case reaches the check below.
            StructuralCrossSection result = null;
            // The record's type tag alone decides the subtype; the record's other fields play no
            // part in the choice.
            switch (bimPlusCrossSection.CrossSectionType)
            {
                case CrossSectionType.Parametric:
                    // The nested Map call runs the full parametric import map, including its
                    // Parameters converter, and produces a finished object rather than an empty
                    // shell.
                    result = context.Mapper.Map<StructuralParametricCrossSection>(bimPlusCrossSection);
                    break;
                case CrossSectionType.Compound:
                    result = context.Mapper.Map<StructuralCompoundCrossSection>(bimPlusCrossSection);
                    break;
                case CrossSectionType.Manufactured:
                    // Manufactured sections go through a map that has no member settings of its
                    // own, so their fields arrive by matching names.
                    result = context.Mapper.Map<StructuralManufacturedCrossSection>(bimPlusCrossSection);
                    break;
                case CrossSectionType.Combination:
                    result = context.Mapper.Map<StructuralCombinationCrossSection>(bimPlusCrossSection);
                    break;
                case CrossSectionType.General:
                    // General sections are rebuilt by matching names, in the same way as
                    // manufactured ones.
                    result = context.Mapper.Map<StructuralGeneralCrossSection>(bimPlusCrossSection);
                    break;
            }

            // An unlisted CrossSectionType leaves result null, so any new type needs its own case
            // here as well as an Include and a subtype map above.
            if (result == null)
            {
                // The message includes the enum value's text, so an unknown numeric value shows up
                // as that number.
                throw new NotSupportedException($"Cross section type '{bimPlusCrossSection.CrossSectionType}' is not supported");
            }

            // The object returned here is the one the base map goes on to fill, rather than a new
            // instance.
            return result;
        }
    }
}
