/*
 * Base class for worksheet writers that put headers and per-object property values into a
 * worksheet through IExcelWrapper. Orientation depends on the worksheet type. On an information
 * worksheet, properties run down rows and objects across columns. On other worksheets, headers sit
 * in row 1 and each object fills a row. Before writing, a property value is first produced by its
 * configuration, then optionally transformed by a type writer registered for the property type.
 * Arrays are either spread over several columns or joined into one cell. WriterMetaData bundles
 * the wrapper, worksheet layout, units and versions that every write call needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Extensions;
using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers
{
    public abstract class ExcelBaseWorksheetWriter
    {
        protected readonly IExcelWorksheetInformationService WorksheetInformationService;
        protected readonly IEventService EventService;
        /// <summary>
        /// Keyed by ExcelType; ToDictionary throws if two writers report the same ExcelType.
        /// </summary>
        private readonly IDictionary<Type, IExcelTypeWriter> typeWriters;

        /// <summary>
        /// Chooses the orientation in WriteObject and in the array writers; the header writers use
        /// the worksheetType argument instead.
        /// </summary>
        public abstract ExcelWorksheetType SupportedWorksheetType { get; }

        protected ExcelBaseWorksheetWriter(IExcelWorksheetInformationService worksheetInformationService,
            IEnumerable<IExcelTypeWriter> typeWriters, IEventService eventService)
        {
            WorksheetInformationService = worksheetInformationService.IsNotNull(nameof(worksheetInformationService));
            EventService = eventService.IsNotNull(nameof(eventService));

            typeWriters.IsNotNull(nameof(typeWriters));

            this.typeWriters = typeWriters.ToDictionary(x => x.ExcelType);
        }

        internal void WriteHeaders(WriterMetaData metaData, ExcelWorksheetType worksheetType)
        {
            // The column count includes columns that cannot be written, so the table width matches
            // the full layout; a layout with no columns fails the columnsPerTableCount check.
            WriteHeaders(metaData, worksheetType, 1,
                columnsPerTableCount: metaData.WorksheetInformation.Properties.Sum(x => x.Columns.Count));
        }

        internal void WriteHeaders(WriterMetaData metaData, ExcelWorksheetType worksheetType,
            int tableCount, int columnsPerTableCount)
        {
            metaData.IsNotNull(nameof(metaData));
            worksheetType.IsDefined(nameof(worksheetType));
            tableCount.IsGreaterThan(0, nameof(tableCount));
            columnsPerTableCount.IsGreaterThan(0, nameof(columnsPerTableCount));

            // Only writable columns get headers; each column carries its own target index, so the
            // sort changes only the write order.
            var columnsToWrite = metaData.WorksheetInformation.Properties.SelectMany(property => property.Columns)
                .Where(column => column.CanBeWritten)
                .OrderBy(column => column.RowOrColumnIndex)
                .ToArray();

            for (var runTimesNumber = 0; runTimesNumber < tableCount; runTimesNumber++)
            {
                foreach (var column in columnsToWrite)
                {
                    // On an information worksheet, headers go down column 1; otherwise they go
                    // along row 1.
                    var rowIndex = worksheetType == ExcelWorksheetType.InformationWorksheet ? column.RowOrColumnIndex : 1;
                    // Repeated tables sit side by side with one spare column between them. For
                    // example, with 4 columns per table, column index 2 in the second table
                    // (runTimesNumber 1) lands in column 2 + 1 × 5 = 7.
                    var columnIndex = worksheetType == ExcelWorksheetType.InformationWorksheet
                        ? 1
                        : column.RowOrColumnIndex + (runTimesNumber * (columnsPerTableCount + 1));

                    metaData.ExcelWrapper.SetValue(rowIndex, columnIndex, value: column.Header, format: null);
                }
            }
        }

        internal void WriteObject(int index, IExcelModuleObject obj, IPropertyInformation property,
            WriterMetaData metaData)
        {
            // The configuration produces the value from the object, using the unit system and the
            // source and target versions.
            var objectValue = property.Configuration.GetPropertyValue(obj, metaData.UnitSystem, metaData.SourceVersion,
                metaData.TargetVersion);

            // Arrays skip both the type writers and the property format.
            if (objectValue is Array)
            {
                WriteArrayValue(index, (Array)objectValue, property, metaData);
                return;
            }

            // The writer is chosen by the configured property type, not by the runtime type of the
            // value.
            if (typeWriters.ContainsKey(property.Configuration.PropertyType))
            {
                EventService.Publish(LogEvent.Debug($"Executing type writer for {property.Configuration.PropertyType.Name}"));
                objectValue = typeWriters[property.Configuration.PropertyType]
                    .GetValueToWrite(obj, objectValue, metaData.UnitSystem);
            }

            // The object at index i goes to column i + 1 at the property's row here, and to row i
            // + 1 at the property's column otherwise.
            if (SupportedWorksheetType == ExcelWorksheetType.InformationWorksheet)
            {
                metaData.ExcelWrapper.SetValue(property.Columns[0].RowOrColumnIndex, index + 1, objectValue,
                    property.Configuration.Format);
            }
            else
            {
                metaData.ExcelWrapper.SetValue(index + 1, property.Columns[0].RowOrColumnIndex, objectValue,
                    property.Configuration.Format);
            }
        }

        internal void WriteArrayValue(int index, Array arrayValue, IPropertyInformation property,
            WriterMetaData metaData)
        {
            // Null or empty arrays write nothing, so the cells keep their previous contents.
            if (arrayValue == null || arrayValue.Length == 0)
            {
                return;
            }

            if (property.Configuration.IsVariableColumn)
            {
                WriteArrayAsVariableColumns(index, arrayValue, property, metaData);
            }
            else
            {
                WriteArrayAsType(index, arrayValue, property, metaData);
            }
        }

        internal virtual void WriteArrayAsVariableColumns(int index, Array arrayValue, IPropertyInformation property,
            WriterMetaData metaData)
        {
            // Element i goes to Columns[i], so the property needs at least as many configured
            // columns as the array has elements; extra columns are left untouched.
            for (var i = 0; i < arrayValue.Length; i++)
            {
                var currentColumn = property.Columns[i];
                var currentValue = arrayValue.GetValue(i);
                if (SupportedWorksheetType == ExcelWorksheetType.InformationWorksheet)
                {
                    metaData.ExcelWrapper.SetValue(currentColumn.RowOrColumnIndex, index + 1, currentValue,
                        property.Configuration.Format);
                }
                else
                {
                    metaData.ExcelWrapper.SetValue(index + 1, currentColumn.RowOrColumnIndex, currentValue,
                        property.Configuration.Format);
                }
            }
        }

        internal virtual void WriteArrayAsType(int index, Array arrayValue, IPropertyInformation property,
            WriterMetaData metaData)
        {
            var toWrite = new List<string>();
            foreach (var currentItem in arrayValue)
            {
                // The check matches boxed doubles exactly, so they go through
                // ToInvariantCultureString while every other item uses ToString.
                if (currentItem?.GetType() == typeof(double))
                {
                    toWrite.Add(((double)currentItem).ToInvariantCultureString());
                }
                else
                {
                    toWrite.Add(currentItem?.ToString());
                }
            }

            // String.Join writes null items as empty, so the items {"a", null, "b"} become "a;;b".
            var valueToWrite = string.Join(";", toWrite.ToArray());

            // The joined text is written with no format, in the property's first column or row.
            if (SupportedWorksheetType == ExcelWorksheetType.InformationWorksheet)
            {
                metaData.ExcelWrapper.SetValue(property.Columns[0].RowOrColumnIndex, index + 1, valueToWrite, null);
            }
            else
            {
                metaData.ExcelWrapper.SetValue(index + 1, property.Columns[0].RowOrColumnIndex, valueToWrite, null);
            }
        }
    }

    /// <summary>
    /// Immutable bundle passed to every write call. The wrapper and worksheet information must be
    /// non-null, and the unit system must be a defined enum value. The versions are stored
    /// unchecked.
    /// </summary>
    internal sealed class WriterMetaData
    {
        public WriterMetaData(IExcelWrapper wrapper, WorksheetInformation worksheetInformation,
            AnalysisDataModel.Enums.SystemOfUnits unitSystem, Version sourceVersion, Version targetVersion)
        {
            ExcelWrapper = wrapper.IsNotNull(nameof(wrapper));
            WorksheetInformation = worksheetInformation.IsNotNull(nameof(worksheetInformation));
            UnitSystem = unitSystem.IsDefined(nameof(unitSystem));
            TargetVersion = targetVersion;
            SourceVersion = sourceVersion;
        }

        public IExcelWrapper ExcelWrapper { get; }
        public WorksheetInformation WorksheetInformation { get; }
        public AnalysisDataModel.Enums.SystemOfUnits UnitSystem { get; }
        public Version TargetVersion { get; }
        public Version SourceVersion { get; }
    }
}
