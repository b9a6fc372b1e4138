/*
 * Finds worksheets in a workbook whose names match no worksheet configured for the accepted row
 * types. The configured names come from the object configurator, and the comparison ignores case.
 * All unknown names are gathered into one warning-level result, which is tied to the workbook
 * identifier rather than to a row. When every sheet is known, an empty array is returned instead
 * of null.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators
{
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor.CodeContracts;
    using GarveNor.FluentValidation;

    using ModelExchanger.Excel.DataAccess.Contracts;
    using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
    using ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages;
    using ModelExchanger.Tools.Excel;

    public sealed class WorksheetNameValidator : IWorksheetNameValidator
    {
        private readonly IInvalidWorksheetNameMessageCreator messageCreator;
        private readonly IExcelObjectConfigurator objectConfigurator;

        public WorksheetNameValidator(IInvalidWorksheetNameMessageCreator messageCreator, IExcelObjectConfigurator objectConfigurator)
        {
            this.messageCreator = messageCreator.IsNotNull(nameof(messageCreator));
            this.objectConfigurator = objectConfigurator.IsNotNull(nameof(objectConfigurator));
        }

        public IReadOnlyList<ValidationResult> Validate(IExcelWrapper excelWrapper, IReadOnlyCollection<System.Type> acceptedTypes)
        {
            excelWrapper.IsNotNull(nameof(excelWrapper));
            acceptedTypes.IsNotNull(nameof(acceptedTypes));

            ICollection<string> allConfiguredSheetNames = this.GetConfiguredSheetNames(acceptedTypes);

            // The comparer passed here is what makes the lookup case-insensitive, since the
            // collection returned below is a plain list. For example, a sheet named "NODES"
            // matches a configured "Nodes". Unknown names keep the order in which the workbook
            // reports them.
            IReadOnlyList<string> unknownWorksheetName = excelWrapper.GetWorksheetNames().Where(name => !allConfiguredSheetNames.Contains(name, System.StringComparer.OrdinalIgnoreCase)).ToArray();
            return unknownWorksheetName.Any()
                       ? new[] { new ValidationResult(new ExcelWorkbookIdentifier(), this.messageCreator.Create(unknownWorksheetName), ValidationMessageSeverity.Warning) }
                       : new ValidationResult[0];
        }

        private ICollection<string> GetConfiguredSheetNames(IReadOnlyCollection<System.Type> acceptedTypes)
        {
            // Types with no configuration are filtered out first, so GetConfiguration is only
            // called for types the configurator knows.
            IEnumerable<string> sheetNames = acceptedTypes.Where(type => this.objectConfigurator.HasConfigurationFor(type)).Select(type => this.objectConfigurator.GetConfiguration(type).Worksheet);
            // The ignore-case set merges names that differ only in case. For example, two types
            // mapped to "Loads" and "loads" give one entry.
            return new HashSet<string>(sheetNames, System.StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
