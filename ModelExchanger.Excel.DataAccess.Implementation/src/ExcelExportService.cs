/*
 * Every Export overload funnels into the five-argument one, filling in the newest supported
 * version for any version left out and requiring a valid model by default. That overload checks
 * its arguments, asks the row validator about each object, and stops before writing if an error is
 * found while a valid model is required. Otherwise it stamps the target version on the model
 * information objects and hands the objects to the document writer. Both outcomes return the
 * collected validation results.
 */
using System;
using System.IO;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.FluentValidation;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Validators;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    /// <summary>
    /// Validates every object of the model with the row validators, then writes the model with the
    /// document writer. A model with validation errors is only written when the validity allows an
    /// invalid model; the versions default to the newest supported version.
    /// </summary>
    public sealed class ExcelExportService : IExcelExportService
    {
        private readonly IExcelDocumentWriter documentWriter;
        private readonly IRowValidator rowValidator;
        private readonly IEventService eventService;

        public ExcelExportService(IExcelDocumentWriter documentWriter, IRowValidator rowValidator, IEventService eventService)
        {
            this.documentWriter = documentWriter.IsNotNull(nameof(documentWriter));
            this.rowValidator = rowValidator.IsNotNull(nameof(rowValidator));
            this.eventService = eventService.IsNotNull(nameof(eventService));
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model)
        {
            return Export(stream, model, ExcelConstants.SupportedSafVersions.Last());
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion)
        {
            // These overloads take the target version before the source version, so swapping the
            // arguments silently converts the wrong way.
            return Export(stream, model, targetVersion, ExcelConstants.SupportedSafVersions.Last());
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion)
        {
            return Export(stream, model, targetVersion, sourceVersion, ExcelModelValidity.MustBeValidModel);
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity)
        {
            // The stream must be writable, the model and both versions non-null, and validity must
            // be a defined member of the enum.
            stream.IsWritable(nameof(stream));
            model.IsNotNull(nameof(model));
            targetVersion.IsNotNull(nameof(targetVersion));
            sourceVersion.IsNotNull(nameof(sourceVersion));
            validity.IsDefined(nameof(validity));

            eventService.Publish(LogEvent.Trace($"START {nameof(ExcelExportService)}.{nameof(Export)}(Stream, {nameof(ExcelModel)}, {targetVersion}, {sourceVersion}, {validity})"));

            // Objects the row validator returns null for add nothing, while results of any
            // severity are kept, so warnings alone never block the export.
            var validationResults = model.Objects
                .Select(obj => rowValidator.Validate(obj, model.SystemOfUnits))
                .Where(result => result != null)
                .ToArray();

            if (validity == ExcelModelValidity.MustBeValidModel
                && validationResults.Any(result => result.Severity == ValidationMessageSeverity.Error))
            {
                eventService.Publish(LogEvent.Error($"The model has {validationResults.Length} invalid object(s) and is not exported."));
                // Nothing has been written to the stream at this point, and the caller reads the
                // reasons from the result.
                return new ExcelExportResult(false, validationResults);
            }

            // The model sheet names the version the workbook is written in, which is how the
            // reader knows which headers and compatibilities apply.
            foreach (var modelInformation in model.Objects.OfType<ExcelModelInformation>())
            {
                // This changes the caller's own model objects, and the new version stays on them
                // after Export returns.
                modelInformation.Version = targetVersion;
            }

            // The writer takes the source version before the target version, the opposite of
            // Export's parameter order.
            documentWriter.Write(stream, model.Objects, model.SystemOfUnits, sourceVersion, targetVersion);

            eventService.Publish(LogEvent.Trace($"END {nameof(ExcelExportService)}.{nameof(Export)}(Stream, {nameof(ExcelModel)}, {targetVersion}, {sourceVersion}, {validity})"));

            // A successful result still carries the findings, such as warnings, or errors let
            // through by AllowInvalidModel.
            return new ExcelExportResult(true, validationResults);
        }
    }
}
