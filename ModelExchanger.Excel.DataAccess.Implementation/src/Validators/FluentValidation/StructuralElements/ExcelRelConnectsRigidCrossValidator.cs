/*
 * Validates a rigid-cross connection read from Excel: its member list must be present and hold
 * exactly two entries, and its type and constraint fields go through shared extension rules that
 * use the injected enum mapper.
 */
using GarveNor.Mappers;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelRelConnectsRigidCrossValidator : ExcelBaseValidator<ExcelRelConnectsRigidCross>
    {
        #region Constructors

        public ExcelRelConnectsRigidCrossValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(instance => instance.Members).NotNull();
            // The length check sits behind this guard so that a null list reports only the NotNull
            // failure instead of throwing when Length is read.
            When(instance => instance.Members != null, () =>
            {
                RuleFor(x => x.Members).Must(instance => (instance.Length == 2));
            });

            this.ValidateTypes<ExcelRelConnectsRigidCross, ForcePerLength?, RotationalStiffness?>(EnumMapper);
            this.ValidateConstraints<ExcelRelConnectsRigidCross, ForcePerLength?, Force?, RotationalStiffness?, Torque?>(EnumMapper);
        }

        #endregion
    }
}
