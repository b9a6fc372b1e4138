/*
 * Validates a load combination read from Excel, whose load case names, factors and multipliers are
 * parallel arrays indexed by column slot. Category must be present and defined, and
 * NationalStandard is checked against its enum and tied to the AccordingNationalStandard category.
 * The LoadCases rule rejects an all-blank list, blank names in slots that carry a factor or
 * multiplier, and repeated names. The factor and multiplier rules require each array to match
 * LoadCases in length.
 */
using GarveNor.Mappers;
using GarveNor.Validation.Messages;
using GarveNor.FluentValidation;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;

using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
	public sealed class ExcelStructuralLoadCombinationValidator : ExcelBaseValidator<ExcelStructuralLoadCombination>
	{
		public ExcelStructuralLoadCombinationValidator(IEnumMapper enumMapper) : base(enumMapper)
		{
			RuleFor(x => x.Category).NotEmpty().SetValidator(CreateEnumIsDefinedValidator<LoadCaseCombinationCategory>());
			RuleFor(x => x.NationalStandard)
				.SetValidator(CreateEnumIsDefinedValidator<LoadCaseCombinationStandard>())
				.SetValidator(CreateRequiredWhenValidator<LoadCaseCombinationCategory>(x => x.Category, "Category", LoadCaseCombinationCategory.AccordingNationalStandard, false, x => x.NationalStandard = null));

			RuleFor(x => x.LoadCases).Custom((loadcases, ctx) =>
			{
				var combination = (ExcelStructuralLoadCombination) ctx.InstanceToValidate;
				// An empty array and an array of only blank names both give one failure. The
				// return skips the per-slot and duplicate checks, so no further failures are
				// added.
				if (loadcases.Length == 0 || loadcases.All(x => string.IsNullOrWhiteSpace(x)))
				{
					ctx.AddFailure(new ValidationFailure(nameof(ExcelStructuralLoadCombination.LoadCases),
						"At least 1 load case must be used"){ErrorCode = nameof(NotEmptyValidator<object, object>),FormattedMessagePlaceholderValues = new System.Collections.Generic.Dictionary<string, object>()});
					return;
				}

				// A blank name is an error only when its slot carries a factor or multiplier;
				// fully blank columns are allowed as padding. Slots past the end of LoadFactors or
				// LoadMultipliers count as blank; their column counts are checked by their own rules.
				for (var iii = 0; iii < loadcases.Length; iii++)
				{
					if (string.IsNullOrWhiteSpace(loadcases[iii]))
					{
						if ((iii < combination.LoadFactors.Length && combination.LoadFactors[iii] != null) || (iii < combination.LoadMultipliers.Length && combination.LoadMultipliers[iii] != null))
						{
							// Slot numbers are reported 1-based. For example, names ["A", "", ""]
							// with factors [1, 2, null] and multipliers [1, null, null] fail only
							// slot 2, reported as "Load case name 2".
							ctx.AddFailure(new ValidationFailure(nameof(ExcelStructuralLoadCombination.LoadCases),
								$"Load case name {iii + 1} is required."){ErrorCode = nameof(NotEmptyValidator<object, object>),FormattedMessagePlaceholderValues = new System.Collections.Generic.Dictionary<string, object>()});
						}
					}
				}

				// Grouping uses exact, case-sensitive string equality, so "LC1" and "lc1" are not
				// duplicates. Blank keys are excluded because blank padding columns may repeat.
				// Each repeated name gives one failure, however many times it appears.
				var groups = loadcases.GroupBy(x => x).Where(x => x.Count() > 1 && !string.IsNullOrWhiteSpace(x.Key)).ToArray();
				if (groups.Any())
				{
					foreach (var group in groups)
					{
						ctx.AddFailure(new ValidationFailure(nameof(ExcelStructuralLoadCombination.LoadCases),
							$"Load case '{group.Key}' is being referenced more than once in the same combination."){ErrorCode = MessageType.LoadCaseIsBeingReferencedMoreThanOnceInTheSameCombination.ToString(),FormattedMessagePlaceholderValues = new System.Collections.Generic.Dictionary<string, object>()});
					}
				}
			});

			RuleFor(x => x.LoadFactors).Custom((factors, ctx) =>
			{
				var combination = (ExcelStructuralLoadCombination) ctx.InstanceToValidate;
				// Compares against LoadCases on the same instance. For example, three names with
				// two factors give one failure here, while the LoadCases rule treats slot 3's
				// missing factor as blank.
				if (factors.Length != combination.LoadCases.Length)
				{
					ctx.AddFailure(new ValidationFailure(nameof(ExcelStructuralLoadCombination.LoadFactors),
						"There should be as many load factors as there are load cases."){ErrorCode = "IncorrectVariableColumnCountValidator",FormattedMessagePlaceholderValues = new System.Collections.Generic.Dictionary<string, object>()});
				}
			});
			RuleFor(x => x.LoadMultipliers).Custom((multipliers, ctx) =>
			{
				var combination = (ExcelStructuralLoadCombination) ctx.InstanceToValidate;
				// This is the same length check as for factors, with its own message and the
				// shared column-count error code.
				if (multipliers.Length != combination.LoadCases.Length)
				{
					ctx.AddFailure(new ValidationFailure(nameof(ExcelStructuralLoadCombination.LoadMultipliers),
						"There should be as many load multipliers as there are load cases."){ErrorCode = "IncorrectVariableColumnCountValidator",FormattedMessagePlaceholderValues = new System.Collections.Generic.Dictionary<string, object>()});
				}
			});
		}
	}
}
