using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using ModelExchanger.Shared.Models.Extensions;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for <see cref="ExcelModelInformation"/>.
    /// </summary>
    public sealed class ExcelModelInformationValidator : ExcelBaseValidator<ExcelModelInformation>
    {
        #region Constructors

        /// <summary>
        /// Default contructor.
        /// </summary>
        /// <param name="enumMapper">The <see cref="IEnumMapper"/> instance.</param>
        public ExcelModelInformationValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            // Created
            RuleFor(m => m.Created)
                .SetValidator(CreateDefaultValidator(x => x.Created = DateTime.UtcNow));

            // LastUpdate
            RuleFor(m => m.LastUpdate)
                .SetValidator(CreateDefaultValidator(x => x.LastUpdate = DateTime.UtcNow));

            // SourceApplication
            RuleFor(m => m.SourceApplication)
                .SetValidator(CreateDefaultValidator(x => x.SourceApplication = "TORTETRA Engineer"));

            // GlobalCoordinateSystem
            RuleFor(m => m.GlobalCoordinateSystem)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<GlobalCoordinateSystem>(x => x.GlobalCoordinateSystem = nameof(GlobalCoordinateSystem.ZVertical)));

            // LocalCoordinateSystem
            RuleFor(m => m.LocalCoordinateSystem)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<LocalCoordinateSystem>(x => x.LocalCoordinateSystem = nameof(LocalCoordinateSystem.Default)));

            // IgnoredObjects
            RuleFor(element => element.IgnoredObjects)
                .SetValidator(IgnoredObjectsValidator());

            // IgnoredGroups
            RuleFor(element => element.IgnoredGroups)
                .SetValidator(IgnoredGroupsValidator());

            // SystemOfUnits
            RuleFor(element => element.SystemOfUnits)
                .SetValidator(
                    CreateEnumIsDefinedWithDefaultValidator<SystemOfUnits>(x => x.SystemOfUnits = nameof(SystemOfUnits.Metric)));
        }

        #endregion
    }
}
