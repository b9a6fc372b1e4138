/*
 * Registers AutoMapper maps in both directions between the analysis-model enums and their Excel
 * enums. The constructor first scans, by reflection, the exported enums in the analysis enums
 * namespace and pairs each with an Excel enum found by name. Each pair gets a by-value map through
 * a generic method closed over the pair at runtime. Enums that define int.MaxValue also get
 * FlexibleEnum maps, whose converters reuse those by-value maps through the resolution context.
 * Validity is left out of the scan and mapped by hand with explicit switches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using AutoMapper;
using AutoMapper.Extensions.EnumMapping;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models;
using SAF.DataAccess.Models.Enums;
using GarveNor;
using SAF.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles
{
	public sealed class EnumsProfile : Profile
	{
		/// <summary>
		/// Types listed here are skipped by the reflection scan in CreateEnumMappings, so the
		/// hand-written maps in MapValidity are the only ones registered for them.
		/// </summary>
		private readonly HashSet<Type> manuallyMappedTypes = new HashSet<Type>()
		{
			typeof(Validity)
		};

		public EnumsProfile()
		{
			CreateEnumMappings();
			MapValidity();
		}
		private void MapValidity()
		{
			// For some reason, AutoMapper doesn't properly map values with the EnumMapping package.
			CreateMap<Validity, ExcelValidity>()
				.ConvertUsing((validity, destination) =>
				{
					// Each named member goes to the Excel member of the same name; any other
					// value, such as an undefined integer cast to Validity, throws
					// ArgumentOutOfRangeException.
					switch (validity)
					{
						case Validity.New:
							return ExcelValidity.New;
						case Validity.ConstantAndUsed:
							return ExcelValidity.ConstantAndUsed;
						case Validity.Construction:
							return ExcelValidity.Construction;
						case Validity.Demolition:
							return ExcelValidity.Demolition;
						case Validity.Existing:
							return ExcelValidity.Existing;
						case Validity.Removed:
							return ExcelValidity.Removed;
						case Validity.ToBeRemoved:
							return ExcelValidity.ToBeRemoved;
						default:
							throw new ArgumentOutOfRangeException(nameof(validity), validity, null);
					}
				});

			CreateMap<ExcelValidity, Validity>()
				.ConvertUsing((validity, destination) =>
				{
					// The reverse switch follows the same rule: named members map by name, and
					// anything else throws.
					switch (validity)
					{
						case ExcelValidity.New:
							return Validity.New;
						case ExcelValidity.ConstantAndUsed:
							return Validity.ConstantAndUsed;
						case ExcelValidity.Construction:
							return Validity.Construction;
						case ExcelValidity.Demolition:
							return Validity.Demolition;
						case ExcelValidity.Existing:
							return Validity.Existing;
						case ExcelValidity.Removed:
							return Validity.Removed;
						case ExcelValidity.ToBeRemoved:
							return Validity.ToBeRemoved;
						default:
							throw new ArgumentOutOfRangeException(nameof(validity), validity, null);
					}
				});
		}

		private void CreateEnumMappings()
		{
			// Only enums exported from the assembly holding StructuralPointConnection, in exactly
			// this namespace, are taken; enums in sub-namespaces or other assemblies get no map
			// here.
			var enumTypes = typeof(StructuralPointConnection).Assembly.ExportedTypes.Where((type) =>
				type.IsEnum && type.Namespace == "ModelExchanger.AnalysisDataModel.Enums" && !manuallyMappedTypes.Contains(type)).ToArray();


			var excelAssembly = typeof(ExcelModel).Assembly;

			foreach (var admEnumType in enumTypes)
			{
				// Pairing is by naming convention, for example CurveGeometricalShape pairs with
				// SAF.DataAccess.Models.Enums.ExcelCurveGeometricalShape.
				var excelEnumType = excelAssembly.GetType($"SAF.DataAccess.Models.Enums.Excel{admEnumType.Name}");
				if (excelEnumType == null)
				{
					// An analysis enum with no Excel counterpart is skipped, so no map is
					// registered for it.
					continue;
				}

				var method = typeof(EnumsProfile).GetMethod(nameof(CreateEnumMapping), BindingFlags.Instance | BindingFlags.NonPublic);
				// The enum types are known only at runtime, so the generic method is closed over
				// the pair and then invoked on this profile.
				var generic = method.MakeGenericMethod(admEnumType, excelEnumType);
				generic.Invoke(this, Array.Empty<object>());



				// Enums with 2147483647 value require special mapping which will convert this value into FlexibleEnum
				if (admEnumType.IsEnumDefined(int.MaxValue))
				{
					CreateFlexibleEnumMap(admEnumType, excelEnumType);
				}
			}
		}

		private void CreateEnumMapping<TSource, TDestination>()
			where TSource : struct, Enum
			where TDestination : struct, Enum
		{
			// MapByValue matches members by their underlying number, not by name, and ReverseMap
			// also registers the Excel-to-analysis direction.
			CreateMap<TSource, TDestination>()
				.ConvertUsingEnumMapping(opt => { opt.MapByValue(); })
				.ReverseMap();
		}


		private void CreateFlexibleEnumMap(Type admEnumType, Type excelEnumType)
		{
			var methodInfo = this.GetType().GetMethod(nameof(CreateFlexibleEnumMapping), BindingFlags.NonPublic | BindingFlags.Instance);
			var genericMethodInfo = methodInfo.MakeGenericMethod(admEnumType, excelEnumType);
			genericMethodInfo.Invoke(this, new object[] { });
		}

		private void CreateFlexibleEnumMapping<TAdm, TExcel>()
			where TAdm : struct, Enum
			where TExcel : struct, Enum
		{
			CreateMap<FlexibleEnum<TAdm>, ExcelFlexibleEnum<TExcel>>()
				.ConvertUsing(ConvertFlexibleEnumFromADM<TAdm, TExcel>);

			CreateMap<ExcelFlexibleEnum<TExcel>, FlexibleEnum<TAdm>>()
				.ConvertUsing(ConvertFlexibleEnumFromExcel<TExcel, TAdm>);

		}

		/// <summary>
		/// A null source gives null. Otherwise the wrapped enum goes through the context's mapper,
		/// which relies on the by-value map for this pair. If the FlexibleEnum's int conversion is
		/// not int.MaxValue, the mapped value is wrapped. If it is int.MaxValue, the result is
		/// built from the source's string form instead.
		/// </summary>
		private ExcelFlexibleEnum<TExcel> ConvertFlexibleEnumFromADM<TAdm, TExcel>(FlexibleEnum<TAdm> source, ExcelFlexibleEnum<TExcel> destination, ResolutionContext context)
			where TAdm : struct, Enum
			where TExcel : struct, Enum
		{
			if (source == null)
			{
				return null;
			}

			var excelValue = context.Mapper.Map<TExcel>(source.Value);
			if ((int)source != int.MaxValue)
			{
				return new ExcelFlexibleEnum<TExcel>(excelValue);
			}

			return new ExcelFlexibleEnum<TExcel>($"{source}");
		}

		/// <summary>
		/// This mirrors ConvertFlexibleEnumFromADM. A null source gives null. The value is mapped
		/// back through the context, or, for int.MaxValue, the source's string form is carried
		/// over.
		/// </summary>
		private FlexibleEnum<TAdm> ConvertFlexibleEnumFromExcel<TExcel, TAdm>(ExcelFlexibleEnum<TExcel> source, FlexibleEnum<TAdm> destination, ResolutionContext context)
			where TExcel : struct, Enum
			where TAdm : struct, Enum
		{
			if (source == null)
			{
				return null;
			}

			var admValue = context.Mapper.Map<TAdm>(source.Value);
			if ((int)source != int.MaxValue)
			{
				return new FlexibleEnum<TAdm>(admValue);
			}

			return new FlexibleEnum<TAdm>($"{source}");
		}

	}
}
