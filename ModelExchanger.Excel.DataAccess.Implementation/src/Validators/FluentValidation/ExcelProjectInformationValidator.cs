using System;
using ModelExchanger.Excel.DataAccess.Models;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for <see cref="ExcelProjectInformation"/>.
    /// </summary>
    public sealed class ExcelProjectInformationValidator : ExcelBaseValidator<ExcelProjectInformation>
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExcelProjectInformationValidator()
        {
            // Created
            RuleFor(m => m.Created)
                .SetValidator(CreateDefaultValidator(x => x.Created = DateTime.UtcNow));

            // LastUpdate
            RuleFor(m => m.LastUpdate)
                .SetValidator(CreateDefaultValidator(x => x.LastUpdate = DateTime.UtcNow));
        }

        #endregion
    }
}
