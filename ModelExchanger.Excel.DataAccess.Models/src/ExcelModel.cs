/*
 * Holds one loaded workbook: the parsed objects, the validation results gathered while reading,
 * and the unit system. These are fixed when the model is built, and only OriginalVersion can
 * change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Models
{
    public sealed class ExcelModel
    {
        private readonly List<IExcelModuleObject> objects;
        private readonly List<ValidationResult> validationErrors;

        /// <summary>
        /// Leaves both lists null and SystemOfUnits at its default; being private, it can only be
        /// called from inside this class.
        /// </summary>
        private ExcelModel()
        {
        }

        public ExcelModel(IReadOnlyCollection<IExcelModuleObject> objects,
            IReadOnlyCollection<ValidationResult> validationErrors,
            SystemOfUnits systemOfUnits)
        {
            Guard.IsNotNull(objects, nameof(objects));
            Guard.IsNotNull(validationErrors, nameof(validationErrors));
            Guard.IsDefined(systemOfUnits, nameof(systemOfUnits));

            // ToList copies both inputs, so later changes to the caller's collections do not reach
            // this model; the properties below hand out these copies as read-only views.
            this.objects = objects.ToList();
            this.validationErrors = validationErrors.ToList();

            SystemOfUnits = systemOfUnits;
        }

        public IReadOnlyList<IExcelModuleObject> Objects => objects;

        public IReadOnlyList<ValidationResult> ValidationErrors => validationErrors;

        public SystemOfUnits SystemOfUnits { get; }

        /// <summary>
        /// The file version the workbook was written in, which can differ from the version it
        /// was read as.
        /// </summary>
        public Version OriginalVersion { get; set; }
    }
}
