using System;
using System.IO;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    /// <summary>
    /// Reads a workbook with the document reader (rows failing validation already dropped), then
    /// runs the model validators, which drop objects with duplicate names or references to objects
    /// that are not in the model.
    /// </summary>
    public sealed class ExcelImportService : IExcelImportService
    {
        private readonly IExcelDocumentReader documentReader;
        private readonly IExcelModelValidator modelValidator;
        private readonly IEventService eventService;

        public ExcelImportService(IExcelDocumentReader documentReader, IExcelModelValidator modelValidator, IEventService eventService)
        {
            this.documentReader = documentReader.IsNotNull(nameof(documentReader));
            this.modelValidator = modelValidator.IsNotNull(nameof(modelValidator));
            this.eventService = eventService.IsNotNull(nameof(eventService));
        }

        public ExcelModel Import(Stream stream)
        {
            return Import(stream, ExcelConstants.SupportedSafVersions.Last());
        }

        public ExcelModel Import(Stream stream, Version targetVersion)
        {
            stream.IsReadable(nameof(stream));
            targetVersion.IsNotNull(nameof(targetVersion));

            eventService.Publish(LogEvent.Trace($"START {nameof(ExcelImportService)}.{nameof(Import)}(Stream, {targetVersion})"));

            var readModel = documentReader.Read(stream, targetVersion);
            var model = modelValidator.Validate(readModel);
            // The validators build new models, so the file's version is carried over here.
            model.OriginalVersion = readModel.OriginalVersion;

            eventService.Publish(LogEvent.Trace($"END {nameof(ExcelImportService)}.{nameof(Import)}(Stream, {targetVersion})"));

            return model;
        }
    }
}
