/*
 * Validates a structural load case read from Excel. The load group, action type and load type must
 * be present. The action type, load type and duration strings must map to defined enum values. A
 * Permanent action type clears Duration.
 */
using GarveNor.Mappers;
using GarveNor.Validation.Messages;
using GarveNor.FluentValidation;
using FluentValidation;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
	public sealed class ExcelStructuralLoadCaseValidator : ExcelBaseValidator<ExcelStructuralLoadCase>
	{
		public ExcelStructuralLoadCaseValidator(IEnumMapper enumMapper) : base(enumMapper)
		{
			RuleFor(x => x.LoadGroup).NotEmpty();
			RuleFor(x => x.ActionType)
				.NotEmpty()
				.SetValidator(CreateEnumIsDefinedValidator<ActionType>())
				.SetValidator(WhenConditionPerformAction(
					(loadCase, mapper) => (ActionType?) mapper.StringToEnum(typeof(ActionType), loadCase.ActionType) == ActionType.Permanent,
					(loadCase => { loadCase.Duration = null; })));
			RuleFor(x => x.LoadType).NotEmpty().SetValidator(CreateEnumIsDefinedValidator<LoadCaseType>());
			RuleFor(x => x.Duration).SetValidator(CreateEnumIsDefinedValidator<Duration>());
		}
	}
}
