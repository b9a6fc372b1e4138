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

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
    /// <summary>
    /// Reads an excel worksheet of information.
    /// </summary>
    public sealed class ExcelInformationWorksheetReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objectConfigurator">The object configurator.</param>
        /// <param name="worksheetInformationService">The header information provider.</param>
        /// <param name="typeReaders">The type readers.</param>
        /// <param name="eventService">The event service.</param>
        public ExcelInformationWorksheetReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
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
            // Every argument is checked before logging or reading starts, so an invalid call fails
            // without publishing a START trace or touching the workbook.
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsDefined(units, nameof(units));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            EventService.Publish(LogEvent.Trace($"START {nameof(ExcelInformationWorksheetReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            // The configuration is resolved from the requested object type, and the instance is
            // later created from its configured type rather than from objectType itself.
            var configuration = ObjectConfigurator.GetConfiguration(objectType);

            var errors = new List<ValidationResult>();
            // Header problems found while mapping columns are added to the same error list that
            // the cell reads use, so the returned model reports both kinds together.
            var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, errors, units, targetVersion);

            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, worksheetInformation);

            var instance = Read(configuration, errors, metaData);

            EventService.Publish(LogEvent.Trace($"END {nameof(ExcelInformationWorksheetReader)}.{nameof(Read)}({nameof(IExcelWrapper)}, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(new[] { instance }, errors, units);
        }

        #endregion Public methods

        #region Read

        /// <summary>
        /// An information sheet yields exactly one object, whose properties sit in a single column
        /// beside their labels.
        /// </summary>
        private IExcelModuleObject Read(IExcelObjectConfiguration config, List<ValidationResult> validationErrors, ReaderMetaData metaData)
        {
            var instance = (IExcelModuleObject)Activator.CreateInstance(config.ConfiguredType);
            // The whole sheet stands for one object, so its row number is fixed at 1 and both its
            // grouping and name are the sheet name.
            instance.RowNumber = 1;
            instance.ObjectGrouping = instance.ObjectName = metaData.ExcelWrapper.CurrentWorksheetName;

            // This status is passed through but never checked, so the instance is returned even
            // when it is empty or has failed validation.
            var status = new RowStatus(isValid: true, isEmpty: true);

            // Read the properties on the instance
            foreach (var p in metaData.WorksheetInformation.Properties)
            {
                // Skip variable columns
                if (p.Configuration.IsVariableColumn)
                {
                    // Variable columns are logged and skipped here rather than thrown, so the
                    // remaining properties of the sheet are still read.
                    EventService.Publish(LogEvent.Debug($"{p} is configured as variable, which is not supported by {GetType().Name}"));
                    continue;
                }

                var converterType = DetermineType(p.PropertyType);

                // The arguments are swapped compared with the row readers: the property's header
                // index is passed as the row and the value is always taken from column 2.
                ReadFixedColumn(instance, validationErrors, status, p.Columns[0].RowOrColumnIndex, 2, p, converterType, metaData);
            }

            return instance;
        }

        #endregion
    }
}
