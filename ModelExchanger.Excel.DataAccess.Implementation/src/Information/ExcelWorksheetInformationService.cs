/*
 * Builds a WorksheetInformation that maps spreadsheet headers to configured object properties, for
 * import from a worksheet and for export to one. Import fetches the type's configuration and the
 * sheet's dimensions, then adds the importable properties that fit the version. It matches each
 * header cell to one of them, reconciles the numbered variable columns against the master property
 * and finally drops properties left without columns. Export numbers the exportable properties in
 * configured order, gives each its columns, interleaves the variable ones and then moves the Id
 * column past all others. Each step mutates the same WorksheetInformation, and import appends its
 * findings to the caller's validation list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.Messages;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    /// <inheritdoc cref="IExcelWorksheetInformationService"/>
    public sealed class ExcelWorksheetInformationService : IExcelWorksheetInformationService
    {
        /// <summary>
        /// Supplies the per-type configuration (worksheet type and property list) that both import
        /// and export start from.
        /// </summary>
        private readonly IExcelObjectConfigurator objectConfigurator;
        /// <summary>
        /// Used only to publish debug log events when a property is skipped for import or export.
        /// </summary>
        private readonly IEventService eventService;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="objectConfigurator"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="eventService"/> is <c>null</c>.</exception>
        public ExcelWorksheetInformationService(IExcelObjectConfigurator objectConfigurator, IEventService eventService)
        {
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        /// <inheritdoc cref="IExcelWorksheetInformationService.GetWorksheetInformationForImport"/>
        public WorksheetInformation GetWorksheetInformationForImport(IExcelWrapper wrapper, Type objectType, List<ValidationResult> validationErrors, SystemOfUnits unitSystem, Version compatibilityVersion)
        {
            IExcelObjectConfiguration excelObjectConfiguration = objectConfigurator.GetConfiguration(objectType);
            ExcelWorksheetDimension dimensions = wrapper.GetDimensionOfCurrentWorksheet();

            // On normal sheets row 1 holds the headers (see GetHeaderValue), so the first argument
            // is one past StartRow; information sheets keep headers in column 1, so nothing is
            // skipped. For example, StartRow 1 and EndRow 10 on a normal sheet gives 2 and 10.
            var info = new WorksheetInformation(excelObjectConfiguration.WorksheetType == ExcelWorksheetType.InformationWorksheet ? dimensions.StartRow : dimensions.StartRow + 1, dimensions.EndRow);

            // Must run before the header scan, which only matches against info.Properties, and
            // before DetermineMaxColumnIndex, which counts them for multiple-table sheets.
            AddPropertiesForImport(info, excelObjectConfiguration, compatibilityVersion);

            int maxIndex = DetermineMaxColumnIndex(excelObjectConfiguration.WorksheetType, dimensions, info);

            AddColumnsForImport(info, excelObjectConfiguration, maxIndex, wrapper, validationErrors, compatibilityVersion);

            if (info.Properties.Any(property => property.Configuration.IsVariableColumn))
            {
                // Runs before VerifyWorksheetInformation. When there is no master, it clears every
                // variable column, so the next step removes those properties with missing-column
                // warnings.
                VerifyVariableColumns(wrapper.CurrentWorksheetName, info, validationErrors);
            }

            VerifyWorksheetInformation(wrapper.CurrentWorksheetName, info, validationErrors, unitSystem);

            return info;
        }

        private void AddPropertiesForImport(WorksheetInformation info, IExcelObjectConfiguration config, Version compatibilityVersion)
        {
            foreach (IExcelObjectPropertyConfiguration propertyConfiguration in config.Properties)
            {
                // A property ends up in one of three cases: not imported, outside the inclusive
                // version range (with Minimum 1.0 and Maximum 2.0, version 2.0 is kept), or added.
                // Skipped properties are only logged, so their headers later reach the read-only
                // check in AddColumnsForImport.
                if (!propertyConfiguration.Import)
                {
                    eventService.Publish(LogEvent.Debug($"{propertyConfiguration} is configured to not import, skipping."));
                }
                else if (!(compatibilityVersion >= propertyConfiguration.MinimumVersion && compatibilityVersion <= propertyConfiguration.MaximumVersion))
                {
                    eventService.Publish(LogEvent.Debug($"{propertyConfiguration} is configured for versions '{propertyConfiguration.MinimumVersion}->{propertyConfiguration.MaximumVersion}'. Source version '{compatibilityVersion}' does not fall within this range. Skipping this property for import."));
                }
                else
                {
                    // Variable properties must be VariablePropertyInformation, because
                    // AddVariableColumnForImport and VerifyVariableColumn cast them back to that
                    // type.
                    info.Properties.Add(propertyConfiguration.IsVariableColumn
                        ? new VariablePropertyInformation(propertyConfiguration, compatibilityVersion)
                        : new PropertyInformation(propertyConfiguration));
                }
            }
        }

        private int DetermineMaxColumnIndex(ExcelWorksheetType worksheetType, ExcelWorksheetDimension dimensions, WorksheetInformation info)
        {
            // Normal sheets scan row 1 up to EndColumn, and information sheets scan column 1 down
            // to EndRow. Multiple-table sheets scan only as many columns as there are properties,
            // so 5 properties means columns 1 to 5 whatever the sheet width. Any other type
            // throws.
            switch (worksheetType)
            {
                case ExcelWorksheetType.Worksheet:
                    return dimensions.EndColumn;
                case ExcelWorksheetType.InformationWorksheet:
                    return dimensions.EndRow;
                case ExcelWorksheetType.MultipleTablesWorksheet:
                    return info.Properties.Count;
                default:
                    throw new ArgumentOutOfRangeException(nameof(worksheetType), worksheetType, null);
            }
        }

        private void AddColumnsForImport(WorksheetInformation info, IExcelObjectConfiguration config, int maxIndex, IExcelWrapper wrapper, List<ValidationResult> validationErrors, Version compatibilityVersion)
        {
            // Indexes are 1-based and include maxIndex. Blank or whitespace header cells are
            // skipped without any message.
            for (int columnIndex = 1; columnIndex <= maxIndex; columnIndex++)
            {
                string headerValue = GetHeaderValue(wrapper, columnIndex, config.WorksheetType);
                if (string.IsNullOrWhiteSpace(headerValue))
                {
                    continue;
                }

                // Character 160 is the non-breaking space, which is turned into an ordinary space
                // before matching.
                headerValue = headerValue.Replace(Convert.ToChar(160), ' ');

                IExcelObjectPropertyHeaderConfiguration matchedHeaderConfiguration = null;
                // The lambda writes matchedHeaderConfiguration as a side effect. FirstOrDefault
                // stops at the first property that matches, in list order, so the variable then
                // holds that property's header configuration.
                IPropertyInformation propertyWithMatchingHeader = info.Properties.FirstOrDefault(prop =>
                {
                    matchedHeaderConfiguration = prop.IsHeaderMatch(headerValue, compatibilityVersion);
                    return matchedHeaderConfiguration != null;
                });

                if (propertyWithMatchingHeader == null)
                {
                    // A column the writer exports for reading only (not imported) is skipped without a message.
                    if (config.Properties.OfType<IExcelObjectPropertyConfiguration>().Any(prop => !prop.Import && new PropertyInformation(prop).IsHeaderMatch(headerValue, compatibilityVersion) != null))
                    {
                        continue;
                    }

                    // The header fits no property at all, so it is an error. The column is ignored
                    // and the scan continues.
                    validationErrors.Add(new ValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName), new InvalidColumnHeaderMessage(headerValue), ValidationMessageSeverity.Error));
                    continue;
                }

                Version lastSafVersion = ExcelConstants.SupportedSafVersions.Last();

                // Warns when the header matched belongs to a different version than the source
                // version, while neither goes past the last supported version. For example, with
                // last = 2.0, source 1.0 and a matched header from 1.5, a warning is raised. A
                // header from 2.0 itself raises none. The column is still used.
                if (matchedHeaderConfiguration != null
                    && matchedHeaderConfiguration.Version != compatibilityVersion
                    && compatibilityVersion <= lastSafVersion
                    && matchedHeaderConfiguration.Version < lastSafVersion)
                {
                    // The message shows the header that the source version itself would use.
                    IExcelObjectPropertyHeaderConfiguration correctConfiguration = propertyWithMatchingHeader.Configuration.GetHeaderConfiguration(compatibilityVersion);
                    validationErrors.Add(new ValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName), new IncorrectColumnHeaderMessage(headerValue, matchedHeaderConfiguration.Version, correctConfiguration.Header, compatibilityVersion), ValidationMessageSeverity.Warning));
                }

                if (propertyWithMatchingHeader.Configuration.IsVariableColumn)
                {
                    // The parsed index becomes the column's Order. Sorting after each addition
                    // keeps the columns in index order rather than sheet order.
                    AddVariableColumnForImport(propertyWithMatchingHeader, validationErrors, headerValue, columnIndex, wrapper);

                    propertyWithMatchingHeader.Columns = propertyWithMatchingHeader.Columns.OrderBy(column => column.Order).ToList();
                }
                else
                {
                    // A non-variable column always gets Order 1. A repeated header adds a second
                    // column to the same property, and nothing here rejects it.
                    propertyWithMatchingHeader.Columns.Add(new ColumnInformation(headerValue, columnIndex, 1, true, true));
                }
            }
        }

        private void AddVariableColumnForImport(IPropertyInformation property, List<ValidationResult> validationErrors, string headerValue, int index, IExcelWrapper wrapper)
        {
            var varData = (VariablePropertyInformation)property;
            // The pattern needs the stripped header, a word boundary, one whitespace and then
            // digits. It is case-insensitive and not anchored. With StrippedHeader "Load", "load
            // 3" yields index 3, while "Load3" fails and is reported as an invalid header.
            Match match = Regex.Match(headerValue, "(?<header>" + varData.StrippedHeader + @"\b)\s(?<idx>[0-9]{1,})", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                int actualIndex = int.Parse(match.Groups["idx"].Value);
                // The sheet position (index) and the parsed number (actualIndex) are stored
                // separately. VerifyVariableColumn compares only the parsed numbers.
                varData.Columns.Add(new ColumnInformation(headerValue, index, actualIndex, true, true));
            }
            else
            {
                validationErrors.Add(new ValidationResult(new ExcelWorksheetIdentifier(wrapper.CurrentWorksheetName), new InvalidColumnHeaderMessage(headerValue), ValidationMessageSeverity.Error));
            }
        }

        private string GetHeaderValue(IExcelWrapper wrapper, int index, ExcelWorksheetType type)
        {
            // GetStringValue takes row then column: information sheets read column 1 of row index,
            // others read row 1 of column index.
            return type == ExcelWorksheetType.InformationWorksheet
                       ? wrapper.GetStringValue(index, 1)
                       : wrapper.GetStringValue(1, index);
        }

        private void VerifyWorksheetInformation(string sheetName, WorksheetInformation info, List<ValidationResult> validationErrors, SystemOfUnits unitSystem)
        {
            // Remove properties whose columns could not be found
            IPropertyInformation[] requiredPropertiesWithoutColumn = info.Properties.Where(property => property.Columns.Count == 0).ToArray();
            // Every property with no columns is removed, not only required ones, and each gets a
            // warning. The array snapshot allows removal from info.Properties inside the loop.
            foreach (IPropertyInformation propertyInformation in requiredPropertiesWithoutColumn)
            {
                info.Properties.Remove(propertyInformation);

                validationErrors.Add(new ValidationResult(
                                         new ExcelWorksheetIdentifier(sheetName),
                                         new MissingColumnMessage(propertyInformation.Configuration.GetHeader(unitSystem), propertyInformation.Configuration.MinimumVersion, propertyInformation.Configuration.MaximumVersion),
                                         ValidationMessageSeverity.Warning));
            }
        }

        private void VerifyVariableColumns(string sheetName, WorksheetInformation info, List<ValidationResult> validationErrors)
        {
            // Determine whether there is a master property
            // Otherwise remove any variable columns
            var masterProperty = info.Properties.FirstOrDefault(property => property.Configuration.IsVariableColumn && property.Configuration.IsVariableMasterColumn) as VariablePropertyInformation;
            if (masterProperty == null)
            {
                // Without a master property there is nothing to line the variable columns up
                // against, so all of them are emptied. VerifyWorksheetInformation then removes
                // them.
                IPropertyInformation[] properties = info.Properties.Where(property => property.Configuration.IsVariableColumn).ToArray();
                foreach (IPropertyInformation property in properties)
                {
                    property.Columns.Clear();
                }

                return;
            }

            // Slaves are all other variable properties. Each is checked against the master's
            // parsed indexes.
            IPropertyInformation[] slaveProperties = info.Properties.Where(property => property.Configuration.IsVariableColumn && !property.Configuration.IsVariableMasterColumn).ToArray();

            validationErrors.AddRange(VerifyVariableColumn(sheetName, masterProperty, slaveProperties));
        }

        private IReadOnlyList<ValidationResult> VerifyVariableColumn(string sheetName, VariablePropertyInformation masterProperty, IPropertyInformation[] slaveProperties)
        {
            var result = new List<ValidationResult>();
            // The master's parsed indexes are the reference set, and its column count is the count
            // each slave is expected to have.
            int[] masterColumnIndexes = masterProperty.Columns.Select(column => column.Order).ToArray();
            int expectedPropertyCount = masterProperty.Columns.Count;
            // The cast holds because every variable property was created as
            // VariablePropertyInformation during import.
            foreach (VariablePropertyInformation slaveProperty in slaveProperties)
            {
                // The loop runs over a snapshot because the branches below add or remove columns
                // on slaveProperty.Columns.
                IColumnInformation[] columns = slaveProperty.Columns.ToArray();

                int[] slaveColumnIndexes = columns.Select(column => column.Order).ToArray();

                foreach (IColumnInformation slaveColumn in columns)
                {
                    // Master indexes must be unique, since SingleOrDefault throws when two master
                    // columns share an Order.
                    IColumnInformation pi = masterProperty.Columns.SingleOrDefault(column => column.Order == slaveColumn.Order);

                    if (pi == null)
                    {
                        // The branch is chosen by the slave's current column count, which changes
                        // as columns are removed or added in this loop. For master {1,2}, slave
                        // {1,2,7}: 3 > 2, so column 7 is removed with an error.
                        if (slaveProperty.Columns.Count > expectedPropertyCount)
                        {
                            result.Add(ValidateSlavePropertyWithMoreColumnsThanMasterProperty(slaveProperty, slaveColumn, sheetName));
                        }
                        else if (slaveProperty.Columns.Count < expectedPropertyCount)
                        {
                            // For master {1,2,3}, slave {1,5}: the count 2 is below 3 and the
                            // missing indexes are {2,3}, so a placeholder for 2 is added. The list
                            // is recomputed so the next mismatch targets 3.
                            int[] missingIndexes = masterColumnIndexes.Except(slaveColumnIndexes).ToArray();
                            result.Add(ValidateSlavePropertyWithLessColumnsThanMasterProperty(slaveProperty, missingIndexes, expectedPropertyCount, sheetName));
                            slaveColumnIndexes = slaveProperty.Columns.Select(column => column.Order).ToArray();
                        }
                        else
                        {
                            // For master {1,2,3}, slave {1,2,5}: the counts are equal and the
                            // missing index is {3}, so column 5 is renumbered to 3 and reported at
                            // Information severity.
                            int[] missingIndexes = masterColumnIndexes.Except(slaveColumnIndexes).ToArray();
                            result.Add(ValidateSlavePropertyWithWrongColumnIndex(masterProperty, slaveProperty, slaveColumn, missingIndexes, sheetName));
                            slaveColumnIndexes = slaveProperty.Columns.Select(column => column.Order).ToArray();
                        }
                    }
                }

                // Fills any master indexes still absent once the mismatches are handled.
                VerifySlaveProperty(slaveProperty, masterColumnIndexes, sheetName, result);
            }

            return result;
        }

        private ValidationResult ValidateSlavePropertyWithMoreColumnsThanMasterProperty(VariablePropertyInformation slaveProperty, IColumnInformation slaveColumn, string sheetName)
        {
            // Drops the surplus column so the slave no longer exceeds the master count.
            slaveProperty.Columns.Remove(slaveColumn);

            return new ValidationResult(new ExcelWorksheetIdentifier(sheetName), new InvalidColumnHeaderMessage(slaveColumn.Header), ValidationMessageSeverity.Error);
        }

        private ValidationResult ValidateSlavePropertyWithLessColumnsThanMasterProperty(VariablePropertyInformation slaveProperty, int[] missingIndexes, int expectedColumnCount, string sheetName)
        {
            // The placeholder has header "dummy", sheet index -1, false as its fourth argument,
            // and takes the first missing master index.
            slaveProperty.Columns.Add(new ColumnInformation("dummy", -1, missingIndexes[0], false, true));

            // The actual count reported already includes the placeholder that was just added.
            return new ValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                        new IncorrectVariableColumnCountMessage(slaveProperty.StrippedHeader, expectedColumnCount, slaveProperty.Columns.Count),
                                        ValidationMessageSeverity.Error);
        }

        private ValidationResult ValidateSlavePropertyWithWrongColumnIndex(VariablePropertyInformation masterProperty, VariablePropertyInformation slaveProperty, IColumnInformation slaveColumn, int[] missingIndexes, string sheetName)
        {
            // The sheet's own index is kept for the message before Order is overwritten with the
            // first missing master index. The column is marked unreadable.
            int currentColumnIndex = slaveColumn.Order;
            slaveColumn.Order = missingIndexes[0];
            slaveColumn.CanBeRead = false;

            return new ValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                        new IncorrectVariableColumnIndexMessage(masterProperty.StrippedHeader, slaveProperty.StrippedHeader, currentColumnIndex),
                                        ValidationMessageSeverity.Information);
        }

        private void VerifySlaveProperty(VariablePropertyInformation slaveProperty, int[] masterColumnIndexes, string sheetName, List<ValidationResult> validationResults)
        {
            int expectedColumnCount = masterColumnIndexes.Length;
            // For master {1,2,3}, slave {1}: one error reporting 3 expected and 1 found, then
            // placeholders for 2 and 3.
            if (slaveProperty.Columns.Count < expectedColumnCount)
            {
                validationResults.Add(new ValidationResult(new ExcelWorksheetIdentifier(sheetName),
                                                           new IncorrectVariableColumnCountMessage(slaveProperty.StrippedHeader, expectedColumnCount, slaveProperty.Columns.Count),
                                                           ValidationMessageSeverity.Error));

                int[] missingIndexes = masterColumnIndexes.Except(slaveProperty.Columns.Select(column => column.Order).ToArray()).ToArray();

                foreach (int missingIndex in missingIndexes)
                {
                    slaveProperty.Columns.Add(new ColumnInformation("dummy", -1, missingIndex, false, true));
                }
            }
        }

        /// <inheritdoc cref="IExcelWorksheetInformationService.GetWorksheetInformationForExport"/>
        public WorksheetInformation GetWorksheetInformationForExport(Type objectType, IEnumerable<IExcelModuleObject> objects, SystemOfUnits unitSystem, Version compatibilityVersion)
        {
            // The same configurator as import is used, but export never reads a sheet and reports
            // no validation results.
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsNotNull(objects, nameof(objects));
            Guard.IsDefined(unitSystem, nameof(unitSystem));
            Guard.IsNotNull(compatibilityVersion, nameof(compatibilityVersion));

            IExcelObjectConfiguration excelObjectConfiguration = objectConfigurator.GetConfiguration(objectType);

            // objects is enumerated here and again when the variable column count is found.
            int objectCount = objects.Count();

            // Index 1 because we always need custom header which takes 1 row
            var info = new WorksheetInformation(1, objectCount + 1);

            // The order is fixed: properties get their Order first, both column steps use it, and
            // the Id step needs every other column placed.
            AddPropertiesForExport(info, excelObjectConfiguration, compatibilityVersion);

            AddNonVariableColumnsForExport(info, unitSystem, compatibilityVersion);
            AddVariableColumnsForExport(info, objects, unitSystem, compatibilityVersion);

            UpdateIdColumnForExport(info);

            return info;
        }

        private void AddPropertiesForExport(WorksheetInformation info, IExcelObjectConfiguration config, Version compatibilityVersion)
        {
            // Exported properties are numbered 1, 2, 3 and so on in configured order, so skipped
            // ones leave no gap. With configured orders 1, 2, 3 where 2 is not exported, the
            // result is Orders 1 and 2.
            IExcelObjectPropertyConfiguration[] propertyConfigurations = config.Properties.OrderBy(property => property.Order).ToArray();

            var currentIndex = 1;
            foreach (IExcelObjectPropertyConfiguration propertyConfiguration in propertyConfigurations)
            {
                if (!propertyConfiguration.Export)
                {
                    eventService.Publish(LogEvent.Debug($"{propertyConfiguration} is configured to not export, skipping."));
                }
                else if (!(compatibilityVersion >= propertyConfiguration.MinimumVersion && compatibilityVersion <= propertyConfiguration.MaximumVersion))
                {
                    eventService.Publish(LogEvent.Debug($"{propertyConfiguration} is configured for versions '{propertyConfiguration.MinimumVersion}->{propertyConfiguration.MaximumVersion}'. Target version '{compatibilityVersion}' does not fall within this range. Skipping this property for export."));
                }
                else
                {
                    IPropertyInformation propertyInformation = propertyConfiguration.IsVariableColumn
                                                                   ? new VariablePropertyInformation(propertyConfiguration, compatibilityVersion)
                                                                   : new PropertyInformation(propertyConfiguration);
                    propertyInformation.Order = currentIndex;
                    info.Properties.Add(propertyInformation);

                    currentIndex++;
                }
            }
        }

        private void AddNonVariableColumnsForExport(WorksheetInformation info, SystemOfUnits unitSystem, Version compatibilityVersion)
        {
            foreach (IPropertyInformation property in info.Properties.Where(property => !property.Configuration.IsVariableColumn))
            {
                // A non-variable property's sheet column is its Order. Its Import and Export
                // settings are copied onto the column.
                property.Columns.Add(new ColumnInformation(property.Configuration.GetHeader(unitSystem, compatibilityVersion),
                    property.Order, 1, property.Configuration.Import, property.Configuration.Export));
            }
        }

        private void AddVariableColumnsForExport(WorksheetInformation info, IEnumerable<IExcelModuleObject> objects, SystemOfUnits unitSystem, Version compatibilityVersion)
        {
            if (!info.Properties.Any(property => property.Configuration.IsVariableColumn))
            {
                return;
            }

            IPropertyInformation[] variableProperties = info.Properties.Where(property => property.Configuration.IsVariableColumn).ToArray();
            // Single requires exactly one master among the variable properties, otherwise it
            // throws. Max throws when objects is empty.
            IPropertyInformation masterProperty = variableProperties.Single(property => property.Configuration.IsVariableMasterColumn);
            // The widest master array across all objects sets how many numbered columns every
            // variable property gets.
            int maxVariableColumnCount = objects.Max(obj => ((object[])masterProperty.Configuration.GetPropertyValue(obj)).Length);

            foreach (IPropertyInformation variableProperty in variableProperties)
            {
                for (var currentIndex = 0; currentIndex < maxVariableColumnCount; currentIndex++)
                {
                    // Variable properties are interleaved. With Orders 4 and 5 and a maximum of 3,
                    // the first takes columns 4, 6 and 8 and the second takes 5, 7 and 9.
                    // "{index}" in the header becomes 1, 2 or 3, matching the number that import
                    // parses back.
                    int columnIndex = variableProperty.Order + (currentIndex * variableProperties.Length);
                    variableProperty.Columns.Add(new ColumnInformation(
                                                     variableProperty.Configuration.GetHeader(unitSystem, compatibilityVersion).Replace("{index}", $"{currentIndex + 1}"),
                                                     columnIndex, currentIndex + 1, variableProperty.Configuration.Import, variableProperty.Configuration.Export));
                }
            }
        }

        private void UpdateIdColumnForExport(WorksheetInformation info)
        {
            // The Id property is found by name. SingleOrDefault throws if two properties carry
            // that name.
            IPropertyInformation idProperty = info.Properties.SingleOrDefault(property => property.Configuration.PropertyName == nameof(IExcelObject.Id));

            // For Combined importer this can be null because we don't set the Id for these objects. When for example a load profile is read from Excel the LoadFlowBusId is also necessary to create the correct
            // model object. We do not use the Id's for joining, we join on everything but Id.
            if (idProperty == null)
            {
                return;
            }

            // Takes the highest sheet index used by any other property's columns.
            int maxOrder = info.Properties.Where(property => property.Configuration.PropertyName != nameof(IExcelObject.Id))
                               .SelectMany(property => property.Columns.Select(column => column.RowOrColumnIndex)).Max();
            // Only Id's first column moves, to one past the last column, so Id is written last. If
            // the others fill columns 1 to 9, Id goes to column 10.
            idProperty.Columns[0].RowOrColumnIndex = maxOrder + 1;
        }
    }
}
