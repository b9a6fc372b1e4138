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
using GarveNor.FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
    /// <summary>
    /// Processes an excel worksheet.
    /// </summary>
    public sealed class ExcelWorksheetReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectConfigurator">The object configurator.</param>
        /// <param name="worksheetInformationService">The header information provider.</param>
        /// <param name="typeReaders">The type readers.</param>
        /// <param name="eventService">The event service.</param>
        public ExcelWorksheetReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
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

            EventService.Publish(LogEvent.Trace($"START {nameof(ExcelWorksheetReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            var instances = new List<IExcelModuleObject>();
            var errors = new List<ValidationResult>();

            // Unlike the other two readers, the header information here is looked up against the
            // source version rather than the target version.
            var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, errors, units, sourceVersion);
            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, worksheetInformation);

            // The row range is inclusive at both ends, and each row is read on its own so that one
            // bad row does not stop the rest.
            for (int rowIndex = worksheetInformation.StartRowIndex; rowIndex <= worksheetInformation.EndRowIndex; rowIndex++)
            {
                var instance = ReadRow(rowIndex, errors, metaData);

                if (instance != null)
                {
                    instances.Add(instance);
                }
            }

            EventService.Publish(LogEvent.Trace($"END {nameof(ExcelWorksheetReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(instances, errors, units);
        }

        #endregion Public methods

        #region ReadRow

        /// <summary>
        /// Reads a row from the excel worksheet.
        /// </summary>
        /// <param name="rowIndex">The index of the row to read.</param>
        /// <param name="validationErrors">The validation errors encountered during read.</param>
        /// <param name="metaData">The meta data required to read from the excel worksheet.</param>
        /// <returns>The module instance read from excel that is valid and not empty; or null when no valid module instance could be read.</returns>
        private IExcelModuleObject ReadRow(int rowIndex, List<ValidationResult> validationErrors, ReaderMetaData metaData)
        {
            var instance = (IExcelModuleObject)Activator.CreateInstance(metaData.ObjectType);
            instance.RowNumber = rowIndex;
            instance.ObjectGrouping = metaData.ExcelWrapper.CurrentWorksheetName;
            // The name is built from the row index alone, so it is unique within this sheet only.
            instance.ObjectName = $"Row #{rowIndex}";

            var status = new RowStatus(isValid: true, isEmpty: true);
            
            ReadProperties(instance, status, rowIndex, validationErrors, metaData);

            // This must run after ReadProperties, because it recomputes emptiness from the values
            // already set on the instance.
            status = VerifyEmptyObjectWithVariableColumns(instance, status, metaData);

            // Returning null keeps empty and invalid rows out of the result, while their
            // validation errors are still reported.
            if (status.IsValid && !status.IsEmpty)
            {
                return instance;
            }

            EventService.Publish(LogEvent.Debug($"Object read from row #{rowIndex} is invalid and/or empty."));

            return null;
        }

        /// <summary>
        /// Reads the (collection of) properties on an instance.
        /// </summary>
        /// <param name="instance">The module instance.</param>
        /// <param name="status">The row status.</param>
        /// <param name="rowIndex">The index of the row to read the cells from.</param>
        /// <param name="validationErrors">The validation errors encountered during read.</param>
        /// <param name="metaData">The meta data required to read from the excel worksheet.</param>
        private void ReadProperties(IExcelModuleObject instance, RowStatus status, int rowIndex, List<ValidationResult> validationErrors, ReaderMetaData metaData)
        {
            foreach (var property in metaData.WorksheetInformation.Properties)
            {
                var converterType = DetermineType(property.PropertyType);

                if (!property.Configuration.IsVariableColumn)
                {
                    ReadFixedColumn(instance, validationErrors, status, rowIndex, property.Columns[0].RowOrColumnIndex, property, converterType, metaData);
                }
                else
                {
                    // A variable property can span several columns, so it is read through its own
                    // column list rather than from a single index.
                    ReadVariableColumn(instance, validationErrors, status, rowIndex, property, converterType, metaData);
                }
            }
        }

        /// <summary>
        /// In the case of variable columns, if there is empty data, the entire row would be read as empty even though some values are valid.
        /// This method simply makes sure that the instance is marked as not empty, when it is an empty instance but has a variable column that IS filled.
        /// </summary>
        /// <param name="instance">The instance that was just read from excel.</param>
        /// <param name="status">The status of the read row.</param>
        /// <param name="metaData">The meta data required to read from the excel worksheet.</param>
        /// <returns>A new row status object based on evaluating the validity of the instance and it's content per if the model has variable columns or not.</returns>
        private RowStatus VerifyEmptyObjectWithVariableColumns(IExcelModuleObject instance, RowStatus status, ReaderMetaData metaData)
        {
            // Emptiness is re-evaluated only when a variable column exists. Otherwise the status
            // tracked cell by cell during the read is kept unchanged.
            if (metaData.WorksheetInformation.Properties.Any(property => property.Configuration.IsVariableColumn))
            {
                // Validity is carried over from the read, and only the emptiness flag is
                // recomputed from the instance contents.
                return new RowStatus(status.IsValid, IsEmptyObject(instance, metaData.WorksheetInformation));
            }

            return status;
        }

        #endregion ReadRow
    }
}
