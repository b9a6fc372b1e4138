/*
 * Wraps another document reader and filters what it returns. Read lets the inner reader load the
 * file, then runs the row validator on each object using the model's system of units. Objects that
 * fail are dropped and their results are appended to the inner reader's errors. A new model is
 * built that keeps the original version. The display-name resolver maps a validated member to its
 * configured header in a given unit system.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Validators;
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    public sealed class ExcelValidator : IExcelDocumentReader
    {
        private readonly IExcelDocumentReader reader;
        private readonly IRowValidator rowValidator;
        private readonly IExcelObjectConfigurator excelObjectConfigurator;

        public ExcelValidator(IExcelDocumentReader reader, IRowValidator rowValidator,
            IExcelObjectConfigurator excelObjectConfigurator)
        {
            this.reader = reader.IsNotNull(nameof(reader));
            this.rowValidator = rowValidator.IsNotNull(nameof(rowValidator));
            this.excelObjectConfigurator = excelObjectConfigurator.IsNotNull(nameof(excelObjectConfigurator));
        }

        /// <summary>
        /// Explicit implementation, so Read is only reachable through an IExcelDocumentReader
        /// reference.
        /// </summary>
        ExcelModel IExcelDocumentReader.Read(Stream file, Version targetVersion)
        {
            var result = reader.Read(file, targetVersion);
            // Copied so that new errors are appended after the inner reader's errors.
            var validationErrors = new List<ValidationResult>(result.ValidationErrors);

            // The selector adds to validationErrors as a side effect. ToList forces it to run
            // here, so the error list is complete before the model is built.
            var objects = result.Objects.Select(obj =>
                {
                    var validationResult = rowValidator.Validate(obj, result.SystemOfUnits);
                    // A non-null result means the object failed validation.
                    if (validationResult != null)
                    {
                        validationErrors.Add(validationResult);
                        return null;
                    }

                    return obj;
                })
                .Where(obj => obj != null)
                .ToList();

            return new ExcelModel(
                objects: objects,
                validationErrors: validationErrors,
                systemOfUnits: result.SystemOfUnits) { OriginalVersion = result.OriginalVersion };
        }

        /// <summary>
        /// Returns the configured header of the member's property in the given units, or "Unknown"
        /// when there is no member. The cast throws for a member that is not a property, and Single
        /// throws unless exactly one configured property has that name.
        /// </summary>
        private string ConfigureFluentValidationDisplayNameResolver(SystemOfUnits units,
            System.Type type,
            MemberInfo memberInfo, System.Linq.Expressions.LambdaExpression expression)
        {
#pragma warning disable 252, 253 //CompareToNull
            if (memberInfo == null)
            {
                return "Unknown";
            }
#pragma warning restore 252, 253

            var pi = (PropertyInfo)memberInfo;

            var type2 = excelObjectConfigurator.GetConfiguration(type);
            var propertyInfo = type2.Properties.Single(prop => prop.PropertyName == pi.Name);
            return propertyInfo.GetHeader(units);
        }
    }
}
