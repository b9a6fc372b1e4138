using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
    /// <summary>
    /// Reads an excel worksheet with multiple tables
    /// </summary>
    public sealed class ExcelWorksheetMultipleTablesReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectConfigurator">The object configurator.</param>
        /// <param name="worksheetInformationService">The header information provider.</param>
        /// <param name="typeReaders">The type readers.</param>
        /// <param name="eventService">The event service.</param>
        public ExcelWorksheetMultipleTablesReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
            : base(objectConfigurator, worksheetInformationService, typeReaders, eventService)
        {
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Reads an excel worksheet to an object.
        /// </summary>
        /// <param name="excelWrapper">The excel wrapper.</param>
        /// <param name="objectType">The object type.</param>
        /// <param name="units">The system of units the excel file is in.</param>
        /// <param name="sourceVersion">The version the worksheet is in.</param>
        /// <param name="targetVersion">The target version.</param>
        /// <returns><see cref="ExcelModel"/></returns>
        /// <exception cref="ArgumentNullException">Thrown when
        /// <paramref name="excelWrapper"/> is null; or
        /// <paramref name="objectType"/> is null; or
        /// <paramref name="sourceVersion"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when
        /// <paramref name="units"/> is not defined.</exception>
        public ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, SystemOfUnits units, Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsDefined(units, nameof(units));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            EventService.Publish(LogEvent.Trace($"START {nameof(ExcelWorksheetMultipleTablesReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            var instances = new List<IExcelModuleObject>();
            var errors = new List<ValidationResult>();

            var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, errors, units, targetVersion);

            // The column count of one table is the total number of header columns across all
            // properties, with no separator included.
            var tables = DetermineTableCount(excelWrapper, worksheetInformation.Properties.Sum(x => x.Columns.Count));
            EventService.Publish(LogEvent.Debug($"Determined that sheet '{excelWrapper.CurrentWorksheetName}' has {tables} tables."));

            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, worksheetInformation);

            for (int tableIndex = 0; tableIndex < tables; tableIndex++)
            {
                EventService.Publish(LogEvent.Debug($"Reading table #{tableIndex+1}"));

                // Every table shares the same row range, which comes from the header information
                // of the first table.
                for (int rowIndex = worksheetInformation.StartRowIndex; rowIndex <= worksheetInformation.EndRowIndex; rowIndex++)
                {
                    var instance = ReadRow(tableIndex, rowIndex, errors, metaData);

                    if (instance != null)
                    {
                        instances.Add(instance);
                    }
                }
            }

            EventService.Publish(LogEvent.Trace($"END {nameof(ExcelWorksheetMultipleTablesReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(instances, errors, units);
        }

        #endregion Public methods

        #region Helper methods

        /// <summary>
        /// The tables are assumed to repeat with the same width and to be separated by one spacer
        /// column, which is why the width plus one is used.
        /// </summary>
        private int DetermineTableCount(IExcelWrapper wrapper, int columnsPerTable)
        {
            var dimension = wrapper.GetDimensionOfCurrentWorksheet();

            // A sheet that is no wider than one table plus its spacer counts as a single table, so
            // the result is never below 1.
            if ((columnsPerTable + 1) < dimension.EndColumn)
            {
                // The result is rounded rather than truncated because the last table has no
                // trailing spacer. For example, 4 columns per table give a stride of 5, and an
                // EndColumn of 14 gives 2.8, which rounds to 3 tables.
                return (int)Math.Round(dimension.EndColumn / (double)(columnsPerTable + 1), MidpointRounding.AwayFromZero);
            }

            return 1;
        }

        #endregion Helper methods

        #region ReadRow

        /// <summary>
        /// Reads a row from the excel worksheet.
        /// </summary>
        /// <param name="tableIndex">The index of the table to read the rows from.</param>
        /// <param name="rowIndex">The index of the row to read.</param>
        /// <param name="validationErrors">The validation errors encountered during read.</param>
        /// <param name="metaData">The meta data required to read from the excel worksheet.</param>
        /// <returns>The module instance read from excel that is valid and not empty; or null when no valid module instance could be read.</returns>
        private IExcelModuleObject ReadRow(int tableIndex, int rowIndex, List<ValidationResult> validationErrors, ReaderMetaData metaData)
        {
            var instance = (IExcelModuleObject)Activator.CreateInstance(metaData.ObjectType);
            instance.RowNumber = rowIndex;
            // The first table has no number suffix and later tables are numbered from 2. For
            // example, on sheet "Loads" the second table groups as "Loads - tblLoads2".
            instance.ObjectGrouping = $"{metaData.ExcelWrapper.CurrentWorksheetName} - tbl{metaData.ExcelWrapper.CurrentWorksheetName}{(tableIndex == 0 ? string.Empty : (tableIndex + 1).ToString())}";
            // The name adds the row index to the table name, so names stay unique across the
            // tables and rows of one sheet.
            instance.ObjectName = $"tbl{metaData.ExcelWrapper.CurrentWorksheetName}{(tableIndex == 0 ? string.Empty : (tableIndex + 1).ToString())}_{rowIndex}";

            var status = new RowStatus(isValid: true, isEmpty: true);
            
            ReadProperties(instance, status, tableIndex, rowIndex, validationErrors, metaData);

            // Rows that are empty or invalid are dropped here, while their validation errors stay
            // in the shared list.
            if (status.IsValid && !status.IsEmpty)
            {
                return instance;
            }

            EventService.Publish(LogEvent.Debug($"Object read from table #{tableIndex+1} and row #{rowIndex} is not valid and/or empty"));

            return null;
        }

        /// <summary>
        /// Reads the (collection of) properties on an instance.
        /// </summary>
        /// <param name="instance">The module instance.</param>
        /// <param name="status">The row status.</param>
        /// <param name="tableIndex">The index of the table to read the cell values from.</param>
        /// <param name="rowIndex">The index of the row to read the cells from.</param>
        /// <param name="validationErrors">The validation errors encountered during read.</param>
        /// <param name="metaData">The meta data required to read from the excel worksheet.</param>
        private void ReadProperties(IExcelModuleObject instance, RowStatus status, int tableIndex, int rowIndex, List<ValidationResult> validationErrors, ReaderMetaData metaData)
        {
            // Since we're dealing with multiple tables, we can do something somewhat builtin-smart and calculate the column offset based table index and information.
            var tableColumnSize = metaData.WorksheetInformation.Properties.Sum(x => x.Columns.Count) + 1;
            // Each table is shifted by a whole stride. For example, with 4 columns per table,
            // table index 2 reads its columns 10 further to the right.
            var columnOffset = tableIndex * tableColumnSize;

            foreach(var property in metaData.WorksheetInformation.Properties)
            {
                var converterType = DetermineType(property.PropertyType);

                if (property.Configuration.IsVariableColumn)
                {
                    // This exception is thrown in the middle of the read and aborts the whole
                    // sheet, so any objects already read are lost.
                    throw new ModelExchangerException("Variable columns are not supported for multiple table sheets.");
                }

                // Only the first header column of each property is used, moved by the offset of
                // the table being read.
                ReadFixedColumn(instance, validationErrors, status, rowIndex, property.Columns[0].RowOrColumnIndex + columnOffset, property, converterType, metaData);
            }
        }

        #endregion ReadRow
    }
}
