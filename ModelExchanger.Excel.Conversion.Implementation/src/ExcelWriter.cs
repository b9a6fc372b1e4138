/*
 * Turns an analysis model into an Excel workbook written to a stream. The overload without a
 * version writes the newest supported version. The AnalysisModel path validates the model and
 * converts its results. It then maps every object to Excel objects through the shared mapper and
 * context, and splits objects with manipulators. The resulting ExcelModel goes to the ExcelModel
 * overload, which calls the wrapped export service under the invariant culture. Any failed export
 * result ends in a ModelExchangerException.
 */
namespace ModelExchanger.Excel.Conversion.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using AutoMapper.Execution;
    using GarveNor;
    using GarveNor.CodeContracts;
    using GarveNor.Events;
    using GarveNor.Exceptions;
    using GarveNor.FluentValidation;
    using GarveNor.Mappers;
    using GarveNor.Validation.Messages;
    using Contracts;
    using ModelExchanger.AnalysisDataModel;
    using ModelExchanger.AnalysisDataModel.Contracts;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Models;
    using ModelExchanger.Excel.Conversion.Implementation.Manipulation;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using ModelExchanger.Excel.DataAccess.Contracts;
    using ModelExchanger.Excel.DataAccess.Models;
    using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
    using ModelExchanger.Excel.DataAccess.Models.Interfaces;
    using Analysis = AnalysisDataModel.Models;

    public sealed class ExcelWriter : IExcelWriter
    {
        private readonly IObjectMapper mapper;

        private readonly IEventService eventService;

        private readonly ISafModuleWrapper safWrapper;
        private readonly IAnalysisModelResultsConversionService resultConversionService;
        /// <summary>
        /// Shared with the mappers; MapObjects sets the unit system on it before any object is
        /// mapped.
        /// </summary>
        private readonly IMapperContext mapperContext;
        /// <summary>
        /// Supplies per-type manipulators that Explode uses to split one Excel object into several.
        /// </summary>
        private readonly IExcelObjectManipulatorFactory manipulatorFactory;

        public ExcelWriter(
            ISafModuleWrapper safWrapper,
            IObjectMapper mapper,
            IEventService eventService,
            IAnalysisModelResultsConversionService resultConversionService,
            IMapperContext mapperContext,
            IExcelObjectManipulatorFactory manipulatorFactory)
        {
            this.safWrapper = safWrapper.IsNotNull(nameof(safWrapper));
            this.mapper = mapper.IsNotNull(nameof(mapper));
            this.eventService = eventService.IsNotNull(nameof(eventService));
            this.resultConversionService = resultConversionService.IsNotNull(nameof(resultConversionService));
            this.mapperContext = mapperContext.IsNotNull(nameof(mapperContext));
            this.manipulatorFactory = manipulatorFactory.IsNotNull(nameof(manipulatorFactory));
        }

        public void Write(
            Stream stream,
            AnalysisModel model)
        {
            this.eventService.Publish(LogEvent.Trace("START IExcelWriter.Write(Stream, AnalysisModel)"));

            // Source and target are both the last entry of SupportedSafVersions, so the order of
            // that list decides which version this overload writes.
            this.Write(stream, model, ExcelConstants.SupportedSafVersions.Last());

            this.eventService.Publish(LogEvent.Trace("END IExcelWriter.Write(Stream, AnalysisModel)"));
        }

        public void Write(
            Stream stream,
            AnalysisModel model,
            Version targetVersion)
        {
            model.IsNotNull(nameof(model));

            // As this is an external interface, the source is always the latest supported version.
            Version sourceVersion = ExcelConstants.SupportedSafVersions.Last();

            this.GuardWriteArguments(stream, sourceVersion, targetVersion);
            this.eventService.Publish(LogEvent.Trace($"START IExcelWriter.Write(Stream, AnalysisModel, {targetVersion})"));

            // An empty model writes nothing to the stream and only logs an info message; the START
            // trace is published here but no END trace.
            if (model.Any() == false)
            {
                this.eventService.Publish(LogEvent.Info("Model contained no objects to export."));
                return;
            }

            // Validity is enforced and results are converted before mapping, so MapObjects reads
            // the model as these two calls leave it.
            model.EnforceModelValidity();
            this.resultConversionService.Convert(model);
            // Imperial is used when the model has no ModelInformation.
            SystemOfUnits unitSystem = model.ModelInformation?.SystemOfUnits ?? SystemOfUnits.Imperial;

            IEnumerable<IExcelModuleObject> objectsToMap = this.MapObjects(model, unitSystem);

            // Only Imperial and Metric pass through; any other value throws here, after mapping
            // has finished but before anything is written to the stream.
            SystemOfUnits excelUnitsSystem = this.MapSystemOfUnits(unitSystem);

            // The ExcelModel starts with an empty validation list and holds the mapped objects in
            // the order MapObjects produced them.
            this.Write(
                stream,
                new ExcelModel(objectsToMap.ToList(), new List<ValidationResult>(), excelUnitsSystem),
                sourceVersion,
                targetVersion);

            this.eventService.Publish(LogEvent.Trace($"END IExcelWriter.Write(Stream, AnalysisModel, {targetVersion})"));
        }

        public void Write(
            Stream stream,
            ExcelModel model,
            Version sourceVersion,
            Version targetVersion)
        {
            model.IsNotNull(nameof(model));
            this.GuardWriteArguments(stream, sourceVersion, targetVersion);
            this.eventService.Publish(LogEvent.Trace($"START IExcelWriter.Write(Stream, ExcelModel, {sourceVersion}, {targetVersion})"));

            // The AnalysisModel path can reach this with no objects when every object was skipped
            // or dropped during mapping; then nothing is written and only the info message is
            // logged.
            if (model.Objects.Any() == false)
            {
                this.eventService.Publish(LogEvent.Info("Model contained no objects to export."));
                return;
            }

            ExcelExportResult result = null;
            // The using block puts the export call under the invariant culture, so
            // culture-sensitive formatting inside the export does not follow the calling thread's
            // culture.
            using (new CultureInfoUse(CultureInfo.InvariantCulture))
            {
                // The wrapper takes the target version before the source version.
                result = this.safWrapper.Export(stream, model, targetVersion, sourceVersion);
            }

            // FailExport always throws, so the END trace is published only for successful exports.
            if (!result.IsSuccess)
            {
                this.FailExport(result);
            }

            this.eventService.Publish(LogEvent.Trace($"END IExcelWriter.Write(Stream, ExcelModel, {sourceVersion}, {targetVersion})"));
        }

        /// <summary>
        /// If any result has Error severity, the exception wraps a ValidationException holding the
        /// formatted text and each result converted by the wrapper. A failure with only warnings,
        /// only information or no results gets the generic message.
        /// </summary>
        private void FailExport(ExcelExportResult result)
        {
            if(result.ValidationResults.Any(validationResult => validationResult.Severity == ValidationMessageSeverity.Error))
            {
                throw new ModelExchangerException(
                  "The SAF model contains validation errors which must be resolved before you can continue. See the inner exception for more details.",
                  new ValidationException(
                      ValidationResult.Format(result.ValidationResults),
                      result.ValidationResults.Select(this.safWrapper.ConvertSafValidationResult).ToArray()));
            }

            throw new ModelExchangerException("The export to SAF has failed. Please check the logs for additional information.");
        }

        /// <summary>
        /// Null checks run first so Contains never receives null. Each version must equal an entry
        /// of SupportedSafVersions exactly; for example, System.Version treats 1.0 and 1.0.0 as
        /// different values.
        /// </summary>
        private void GuardWriteArguments(Stream stream, Version sourceVersion, Version targetVersion)
        {
            stream.IsNotNull(nameof(stream));
            stream.IsWritable(nameof(stream));

            sourceVersion.IsNotNull(nameof(sourceVersion));
            targetVersion.IsNotNull(nameof(targetVersion));

            if (!ExcelConstants.SupportedSafVersions.Contains(sourceVersion))
            {
                throw new ArgumentException($"Source version '{sourceVersion}' is not supported by this module for export.", nameof(sourceVersion));
            }

            if (!ExcelConstants.SupportedSafVersions.Contains(targetVersion))
            {
                throw new ArgumentException($"Target version '{targetVersion}' is not supported by this module for export.", nameof(targetVersion));
            }
        }

        /// <summary>
        /// Maps the objects of a given <see cref="AnalysisModel"/> into the corresponding Excel objects.
        /// </summary>
        /// <param name="objectsToMap"> The model we want to convert.</param>
        /// <param name="unitSystem"> The corresponding <see cref="SystemOfUnits"/>.</param>
        /// <returns> The Excel objects mapped from the <see cref="AnalysisModel"/>.</returns>
        private IReadOnlyList<IExcelModuleObject> MapObjects(AnalysisModel objectsToMap, SystemOfUnits unitSystem)
        {
            this.eventService.Publish(LogEvent.Debug("Mapping ADM objects to excel objects"));
            // Clearing first keeps references resolved in an earlier export from carrying into
            // this one.
            this.mapper.ClearReferencesMap();
            // Set before any Map call because mappers read the unit system from this shared
            // context.
            this.mapperContext.SystemOfUnits = unitSystem;
            // Project and model information are mapped directly, not through MapOrSkip, so a
            // mapping exception here stops the export; a null result is removed by the final
            // Where.
            IExcelObject excelProjectInfo = this.mapper.Map<IExcelObject>(objectsToMap.ProjectInformation);
            IExcelObject excelModelInfo = this.mapper.Map<IExcelObject>(objectsToMap.ModelInformation);

            // Nulls mark skipped objects, and ProxyBase results are dropped too. Both sequences
            // are lazy and only run when ToArray below enumerates them, still inside this call and
            // after the context is set.
            IEnumerable<IExcelObject> mappedStructAnalysisObj = objectsToMap.StructuralAnalysisModel
                .Select(this.MapOrSkip<IExcelObject>).Where(mapped => mapped != null && !(mapped is ProxyBase));
            IEnumerable<IExcelModuleObject> mappedResultsObj = objectsToMap.ResultsAnalysisModel
                .Select(this.MapOrSkip<IExcelModuleObject>).Where(mapped => mapped != null && !(mapped is ProxyBase));

            // Project and model information always come first (when the model has them), then
            // structural objects, then results; this order is kept in the output. Objects the
            // workbook keeps on several sheets are split into their parts.
            return new IExcelModuleObject[] { excelProjectInfo, excelModelInfo }
                .Concat(mappedStructAnalysisObj)
                .Concat(mappedResultsObj)
                .Where(mapped => mapped != null)
                .SelectMany(this.Explode)
                .ToArray();
        }

        /// <summary>
        /// An object the workbook has no sheet or column for (no mapper, or a reference it cannot
        /// name) is left out of the export with a warning instead of failing the whole export.
        /// </summary>
        private T MapOrSkip<T>(IAnalysisObject analysisObject) where T : class
        {
            // Only ExcelObjectMapperException is caught; any other exception from the mapper
            // propagates and ends the export.
            try
            {
                return this.mapper.Map<T>(analysisObject);
            }
            catch (ExcelObjectMapperException exception)
            {
                this.eventService.Publish(LogEvent.Warn($"{analysisObject.GetType().Name} '{analysisObject.Name}' is not exported: {exception.Message}"));
                return null;
            }
        }

        /// <summary>
        /// Only IExcelObject instances are offered to a manipulator. When the factory has none for
        /// the runtime type, or the manipulator returns null, the object is kept as a single
        /// element; an object that is only IExcelModuleObject always passes through unchanged.
        /// </summary>
        private IEnumerable<IExcelModuleObject> Explode(IExcelModuleObject excelModuleObject)
        {
            return excelModuleObject is IExcelObject excelObject
                ? this.manipulatorFactory.GetManipulator(excelObject.GetType())?.Explode(excelObject) ?? new[] { excelModuleObject }
                : new[] { excelModuleObject };
        }

        private SystemOfUnits MapSystemOfUnits(SystemOfUnits value)
        {
            switch (value)
            {
                case SystemOfUnits.Imperial:
                    return SystemOfUnits.Imperial;
                case SystemOfUnits.Metric:
                    return SystemOfUnits.Metric;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
