/*
 * Converts thermal curve loads between spreadsheet rows and the analysis data model, in both
 * directions. MapToAdm uses the force action and variation to pick one of four constructor calls.
 * It resolves the member or rib and the load case by name through the reference dictionary, then
 * fills the placement fields in AssignCommonAdmProperties. MapToExcel flattens the object back:
 * references become names, and the relative and absolute point pairs merge into single start and
 * end values.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
	public sealed class StructuralCurveActionThermalMapper
		: ObjectMapperForTypeBase<StructuralCurveActionThermal,
			ExcelStructuralCurveActionThermal>
	{
		/// <summary>
		/// Resolves the Excel name columns to analysis objects; this class only reads from it.
		/// </summary>
		private readonly IReferenceDictionary referenceDictionary;

		public StructuralCurveActionThermalMapper(IReferenceDictionary referenceDictionary)
		{
			this.referenceDictionary = referenceDictionary;
		}

		/// <summary>
		/// The two enum columns choose the branch. Beam resolves Member and Rib resolves MemberRib;
		/// Constant uses DeltaT alone, while Linear uses the four edge temperatures. For example, a
		/// Rib row with Linear variation reads MemberRib plus TempL, TempR, TempT and TempB, and
		/// ignores Member and DeltaT.
		/// </summary>
		public override StructuralCurveActionThermal MapToAdm(ExcelStructuralCurveActionThermal excelObject)
		{
			StructuralCurveActionThermal analysisObject;
			CurveForceAction curveForceAction = Guard.IsNotNull(excelObject.ForceAction, nameof(excelObject.ForceAction)).Value;
			TemperatureVariation temperatureVariation = Guard.IsNotNull(excelObject.Variation, nameof(excelObject.Variation)).Value;
			// The load case is resolved once, before branching, because every branch passes it to
			// the constructor.
			StructuralLoadCase structuralLoadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase);

			// Any unhandled enum value reaches a default that throws ModelExchangerException, so
			// analysisObject is always assigned once the switch exits.
			switch (curveForceAction)
			{
				case CurveForceAction.Beam:
					switch (temperatureVariation)
					{
						case TemperatureVariation.Constant:
							analysisObject = new StructuralCurveActionThermal(
								excelObject.Id
								, excelObject.Name
								, referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member)
								, structuralLoadCase
								, Guard.IsNotNull(excelObject.DeltaT, nameof(excelObject.DeltaT)).Value
								);
							break;

						case TemperatureVariation.Linear:
							analysisObject = new StructuralCurveActionThermal(
								excelObject.Id
								, excelObject.Name
								, referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member)
								, structuralLoadCase
								, Guard.IsNotNull(excelObject.TempL, nameof(excelObject.TempL)).Value
								, Guard.IsNotNull(excelObject.TempR, nameof(excelObject.TempR)).Value
								, Guard.IsNotNull(excelObject.TempT, nameof(excelObject.TempT)).Value
								, Guard.IsNotNull(excelObject.TempB, nameof(excelObject.TempB)).Value
							);
							break;

						default:
							throw new ModelExchangerException("Unsupported TemperatureVariation");
					}
					break;

				case CurveForceAction.Rib:
					switch (temperatureVariation)
					{
						case TemperatureVariation.Constant:
							analysisObject = new StructuralCurveActionThermal(
								excelObject.Id
								, excelObject.Name
								, referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib)
								, structuralLoadCase
								, Guard.IsNotNull(excelObject.DeltaT, nameof(excelObject.DeltaT)).Value
							);
							break;

						case TemperatureVariation.Linear:
							analysisObject = new StructuralCurveActionThermal(
								excelObject.Id
								, excelObject.Name
								, referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib)
								, structuralLoadCase
								, Guard.IsNotNull(excelObject.TempL, nameof(excelObject.TempL)).Value
								, Guard.IsNotNull(excelObject.TempR, nameof(excelObject.TempR)).Value
								, Guard.IsNotNull(excelObject.TempT, nameof(excelObject.TempT)).Value
								, Guard.IsNotNull(excelObject.TempB, nameof(excelObject.TempB)).Value
							);
							break;

						default:
							throw new ModelExchangerException("Unsupported TemperatureVariation");
					}
					break;

				default:
					throw new ModelExchangerException("Unsupported CurveForceAction");
			}

			// Placement fields are set after construction, so they are applied the same way in
			// every branch.
			AssignCommonAdmProperties(analysisObject, excelObject);

			return analysisObject;
		}

		/// <summary>
		/// CoordinateDefinition is assigned first because the four point assignments below test its
		/// value.
		/// </summary>
		private void AssignCommonAdmProperties(StructuralCurveActionThermal analysisObject, ExcelStructuralCurveActionThermal excelObject)
		{
			analysisObject.CoordinateDefinition = Guard.IsNotNull(excelObject.CoordinateDefinition, nameof(excelObject.CoordinateDefinition)).Value;
			analysisObject.Origin = Guard.IsNotNull(excelObject.Origin, nameof(excelObject.Origin)).Value;

			// At most one pair gets values. Relative fills the unitless start and end, Absolute
			// fills the Length pair, and the other pair is set to null. Any other definition value
			// leaves both pairs null.
			analysisObject.StartPointRelative = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative
				? (double?)excelObject.StartPoint : (double?)null;
			analysisObject.EndPointRelative = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative
				? (double?)excelObject.EndPoint : (double?)null;

			analysisObject.StartPointAbsolute = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute
				? (UnitsNet.Length?)excelObject.StartPoint : (UnitsNet.Length?)null;
			analysisObject.EndPointAbsolute = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute
				? (UnitsNet.Length?)excelObject.EndPoint : (UnitsNet.Length?)null;

			analysisObject.ParentId = excelObject.ParentId;
		}

		/// <summary>
		/// Every thermal field is copied whatever the variation, so unused fields carry whatever
		/// values the analysis object holds.
		/// </summary>
		public override ExcelStructuralCurveActionThermal MapToExcel(StructuralCurveActionThermal analysisObject)
		{
			// Tao tu ADM toi Excel
			ExcelStructuralCurveActionThermal excelObject = new ExcelStructuralCurveActionThermal();
			excelObject.Id = analysisObject.Id;
			excelObject.Name = analysisObject.Name;

			excelObject.ForceAction = analysisObject.ForceAction;
			excelObject.Variation = analysisObject.Variation;
			excelObject.DeltaT = analysisObject.DeltaT;
			excelObject.TempL = analysisObject.TempL;
			excelObject.TempR = analysisObject.TempR;
			excelObject.TempT = analysisObject.TempT;
			excelObject.TempB = analysisObject.TempB;
			// Only the member or rib that is present yields a name, and the other column stays
			// null. LoadCase has no null check, so a missing load case throws
			// NullReferenceException.
			excelObject.Member = analysisObject.Member?.Name;
			excelObject.MemberRib = analysisObject.MemberRib?.Name;
			excelObject.LoadCase = analysisObject.LoadCase.Name;

			excelObject.CoordinateDefinition = analysisObject.CoordinateDefinition;
			excelObject.Origin = analysisObject.Origin;
			// Any definition other than Relative takes the absolute value. Typing the result as
			// object lets one column hold either a number or a Length.
			excelObject.StartPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative
				? analysisObject.StartPointRelative
				: (object)analysisObject.StartPointAbsolute;
			excelObject.EndPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative
				? analysisObject.EndPointRelative
				: (object)analysisObject.EndPointAbsolute;

			excelObject.ParentId = analysisObject.ParentId;

			return excelObject;
		}
	}
}
