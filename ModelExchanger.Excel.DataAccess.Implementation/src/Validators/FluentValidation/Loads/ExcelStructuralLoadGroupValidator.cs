using FluentValidation;
using GarveNor.Mappers;
using GarveNor.FluentValidation;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
	public sealed class ExcelStructuralLoadGroupValidator : ExcelBaseValidator<ExcelStructuralLoadGroup>
	{
		public ExcelStructuralLoadGroupValidator(IEnumMapper enumMapper) : base(enumMapper)
		{
			RuleFor(m => m.LoadGroupType)
				.NotEmpty()
				.SetValidator(CreateEnumIsDefinedValidator<LoadGroupType>());

			// A Permanent group without a Load gets Undefined; Accidental and Seismic groups have
			// Load cleared to null. Variable groups keep their Load category.
			RuleFor(m => m.Load)
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Load = Load.Undefined.ToString(); },
					m => m.LoadGroupType, LoadGroupType.Permanent, false))
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Load = null; }, m => m.LoadGroupType,
					LoadGroupType.Accidental, true))
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Load = null; }, m => m.LoadGroupType,
					LoadGroupType.Seismic, true));

			// Permanent and Seismic groups without a Relation get Equals, and Accidental groups
			// have it cleared.
			RuleFor(m => m.Relation)
				.SetValidator(CreateEnumIsDefinedValidator<Relation>())
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Relation = Relation.Equals.ToString(); },
					m => m.LoadGroupType, LoadGroupType.Seismic, false))
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Relation = Relation.Equals.ToString(); },
					m => m.LoadGroupType, LoadGroupType.Permanent, false))
				.SetValidator(CreateDefaultWhenValidator<LoadGroupType>(x => { x.Relation = null; }, m => m.LoadGroupType,
					LoadGroupType.Accidental, true));
		}
	}
}
