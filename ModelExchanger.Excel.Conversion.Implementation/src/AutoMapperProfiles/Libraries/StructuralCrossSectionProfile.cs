/*
 * Sets up AutoMapper maps between the analysis-model cross-section subtypes and the one flat Excel
 * cross-section row type. Going to Excel, the base map includes the five subtype maps, so the
 * rules for the object's runtime subtype are applied. Coming back, the base map builds its result
 * through ConstructCrossSection, which reads the row's cross-section type and calls the mapper
 * again for the matching subtype map. Each subtype map ignores the Excel members that the subtype
 * leaves unused, and parameter lengths pass through MapParameters. Composite shape definitions are
 * handed to dedicated type converters in both directions.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using System.Globalization;
using GarveNor.Extensions;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Libraries
{
	/// <summary>
	/// Object mapper configuration to translate cross section models to and fro
	/// </summary>
	public sealed class StructuralCrossSectionProfile : Profile
	{
		public StructuralCrossSectionProfile()
		{
			// MemberList.None turns off unmapped-member validation for the base map. The Include
			// calls make a map from a base-typed reference use the rules of the runtime subtype.
			CreateMap<AnalysisDataModel.Libraries.StructuralCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>(MemberList.None)
				.Include<AnalysisDataModel.Libraries.StructuralParametricCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.Include<AnalysisDataModel.Libraries.StructuralCompoundCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.Include<AnalysisDataModel.Libraries.StructuralManufacturedCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.Include<AnalysisDataModel.Libraries.StructuralCombinationCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.Include<AnalysisDataModel.Libraries.StructuralGeneralCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>();

			// ConstructUsing lets ConstructCrossSection pick the concrete subtype from the row's
			// data rather than from the requested destination type.
			CreateMap<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralCrossSection>(MemberList.None)
				.Include<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralParametricCrossSection>()
				.Include<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralCompoundCrossSection>()
				.Include<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralManufacturedCrossSection>()
				.Include<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralCombinationCrossSection>()
				.Include<SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection, AnalysisDataModel.Libraries.StructuralGeneralCrossSection>()
				.ConstructUsing(ConstructCrossSection)
				.AddDestinationItemToDictionary(null);

			// ReverseMap also creates the Excel-to-parametric map that ConstructCrossSection calls
			// for parametric rows.
			CreateMap<AnalysisDataModel.Libraries.StructuralParametricCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.ForMember(member => member.FormCode, opt => opt.Ignore())
				.ForMember(member => member.DescriptionId, opt => opt.Ignore())
				.ForMember(member => member.Profile, opt => opt.Ignore())
				.ForMember(member => member.Definition, opt => opt.Ignore())
				.ForMember(member => member.Parameters, opt => opt.MapFrom(src => MapParameters(src.Parameters)))
				.ReverseMap();

			// Unlike the parametric map, Profile is not ignored here, so it is mapped by name for
			// compound sections.
			CreateMap<AnalysisDataModel.Libraries.StructuralCompoundCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.ForMember(member => member.FormCode, opt => opt.Ignore())
				.ForMember(member => member.DescriptionId, opt => opt.Ignore())
				.ForMember(member => member.Definition, opt => opt.Ignore())
				.ForMember(member => member.Parameters, opt => opt.MapFrom(src => MapParameters(src.Parameters)))
				.ReverseMap();

			// Manufactured sections carry a Definition but no Shape or Parameters. In the reverse
			// direction, Definition is mapped explicitly through the composite-shape converter.
			CreateMap<AnalysisDataModel.Libraries.StructuralManufacturedCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.ForMember(destination => destination.DescriptionId, opt => opt.Ignore())
				.ForMember(destination => destination.FormCode, opt => opt.Ignore())
				.ForMember(member => member.Shape, opt => opt.Ignore())
				.ForMember(member => member.Parameters, opt => opt.Ignore())
				.ReverseMap()
				.ForMember(coreItem => coreItem.Definition, opt => opt.MapFrom((source, destination, member, context) =>
				{
					// A row without a definition yields null here, so the converter is never
					// called with a null source.
					if (source.Definition == null)
						return null;
					return context.Mapper.Map<SAF.DataAccess.Models.Subtypes.CrossSectionShape.ExcelCompositeShapeDef, AnalysisDataModel.Subtypes.CrossSectionShape.CompositeProfileDefinition>(source.Definition) ;
				}));

			// Combination sections map Parameters like the parametric and compound maps but leave
			// Shape and Definition unset.
			CreateMap<AnalysisDataModel.Libraries.StructuralCombinationCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.ForMember(destination => destination.DescriptionId, opt => opt.Ignore())
				.ForMember(destination => destination.FormCode, opt => opt.Ignore())
				.ForMember(member => member.Shape, opt => opt.Ignore())
				.ForMember(member => member.Definition, opt => opt.Ignore())
				.ForMember(member => member.Parameters, opt => opt.MapFrom(src => MapParameters(src.Parameters)))
				.ReverseMap();

			// General sections, like manufactured ones, skip Shape and Parameters and rebuild
			// Definition through the converter.
			CreateMap<AnalysisDataModel.Libraries.StructuralGeneralCrossSection, SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection>()
				.ForMember(member => member.Shape, opt => opt.Ignore())
				.ForMember(member => member.Parameters, opt => opt.Ignore())
				.ForMember(member => member.FormCode, opt => opt.Ignore())
				.ForMember(member => member.DescriptionId, opt => opt.Ignore())
				.ReverseMap()
				.ForMember(coreItem => coreItem.Definition, opt => opt.MapFrom((source, destination, member, context) =>
				{
					// Unlike the manufactured map, Definition goes to the mapper here without a
					// null check.
					return context.Mapper.Map<SAF.DataAccess.Models.Subtypes.CrossSectionShape.ExcelCompositeShapeDef, AnalysisDataModel.Subtypes.CrossSectionShape.CompositeProfileDefinition>((source.Definition));
				}))
				;
			// ConvertUsing hands the whole conversion to the converter, so no member-by-member
			// rules apply to this pair.
			CreateMap<AnalysisDataModel.Subtypes.CrossSectionShape.CompositeProfileDefinition, SAF.DataAccess.Models.Subtypes.CrossSectionShape.ExcelCompositeShapeDef>()
				.ConvertUsing<TypeConverters.CompositeProfileDefinitionToCompositeShapeDefConverter>();

			CreateMap<SAF.DataAccess.Models.Subtypes.CrossSectionShape.ExcelCompositeShapeDef, AnalysisDataModel.Subtypes.CrossSectionShape.CompositeProfileDefinition>()
				.ConvertUsing<TypeConverters.CompositeShapeDefToCrossSectionDefinitionConverter>();
		}

		/// <summary>
		/// Converts the row's Excel type value to the model enum through the mapper, then maps the
		/// same row again with a concrete destination type. That second call runs the subtype maps
		/// created by ReverseMap.
		/// </summary>
		private AnalysisDataModel.Libraries.StructuralCrossSection ConstructCrossSection(SAF.DataAccess.Models.Libraries.ExcelStructuralCrossSection excelCrossSection, ResolutionContext context)
		{
			AnalysisDataModel.Libraries.StructuralCrossSection result = null;
			switch (context.Mapper.Map<AnalysisDataModel.Enums.CrossSectionType>(excelCrossSection.CrossSectionType))
			{
				case AnalysisDataModel.Enums.CrossSectionType.Parametric:
					result = context.Mapper.Map<AnalysisDataModel.Libraries.StructuralParametricCrossSection>(excelCrossSection);
					break;
				case AnalysisDataModel.Enums.CrossSectionType.Compound:
					result = context.Mapper.Map<AnalysisDataModel.Libraries.StructuralCompoundCrossSection>(excelCrossSection);
					break;
				case AnalysisDataModel.Enums.CrossSectionType.Manufactured:
					result = context.Mapper.Map<AnalysisDataModel.Libraries.StructuralManufacturedCrossSection>(excelCrossSection);
					break;
				case AnalysisDataModel.Enums.CrossSectionType.Combination:
					result = context.Mapper.Map<AnalysisDataModel.Libraries.StructuralCombinationCrossSection>(excelCrossSection);
					break;
				case AnalysisDataModel.Enums.CrossSectionType.General:
					result = context.Mapper.Map<AnalysisDataModel.Libraries.StructuralGeneralCrossSection>(excelCrossSection);
					break;
			}
			// Reached when the enum value matches none of the five cases, or when the subtype map
			// returned null. The message shows the raw Excel value.
			if (result == null)
				throw new NotSupportedException($"Cross section type '{excelCrossSection.CrossSectionType}' is not supported");
			return result;
		}

		/// <summary>
		/// Makes a new Length for each parameter by turning it into text and parsing that text
		/// back. For example, a 200 mm parameter becomes "200 mm" and parses back to 200 mm, so the
		/// unit is kept. An empty list gives an empty array.
		/// </summary>
		private UnitsNet.Length[] MapParameters(IReadOnlyList<Length> original)
		{
			return original.Select(parameter =>
			{
				// Invariant culture is used for both the value and the abbreviation, and the Parse
				// call below uses it too. This keeps the decimal separator and unit text readable
				// by that parse whatever the thread's culture is.
				return $"{parameter.Value.ToFormattedInvariantCultureString()} {Length.GetAbbreviation(parameter.Unit, CultureInfo.InvariantCulture)}";
			}).Select(stringyfied => UnitsNet.Length.Parse(stringyfied, CultureInfo.InvariantCulture))
				.ToArray();
		}
	}
}
