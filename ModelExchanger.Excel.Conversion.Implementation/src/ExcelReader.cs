/*
 * Reads a workbook stream into an AnalysisModel in a fixed order. It checks the inputs, imports
 * the stream through the SAF wrapper with invariant culture in effect, and converts the wrapper's
 * validation errors. It then clears the mapper's references, configures the mapper context, and
 * reassembles, maps and adds each Excel object in turn. A mapping failure of type
 * ExcelObjectMapperException becomes an error validation result and that object is left out of the
 * model. The ImportResult joins the workbook errors and the model's own errors, and it is thrown
 * instead of returned only when Validity demands it and errors exist.
 */
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using GarveNor.Mappers;
using GarveNor.Validation.Messages;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.Conversion.Implementation.Manipulation;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation
{


    /// <summary>
    /// Reads excel files into the core model and performs validation throughout.
    /// </summary>
    public sealed class ExcelReader : IExcelReader
    {
        private readonly ISafModuleWrapper safWrapper;
        private readonly IObjectMapper mapper;
        /// <summary>
        /// The settings on this context are overwritten at the start of every read by
        /// SetupMapperContext.
        /// </summary>
        private readonly IMapperContext mapperContext;
        private readonly IAnalysisModelService modelService;
        private readonly IEventService eventService;
        private readonly IExcelObjectManipulatorFactory manipulatorFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelReader" /> class.
        /// </summary>
        /// <param name="mapper">The mapper.</param>
        /// <param name="mapperContext">The mapper context.</param>
        /// <param name="modelService">The model service.</param>
        /// <param name="eventService">The event service.</param>
        /// <exception cref="ArgumentNullException">mapper</exception>
        public ExcelReader(IObjectMapper mapper, IMapperContext mapperContext, IAnalysisModelService modelService, IEventService eventService, ISafModuleWrapper safWrapper, IExcelObjectManipulatorFactory manipulatorFactory)
        {
            // IsNotNull checks each dependency and returns it, so an instance is never built with
            // a missing collaborator.
            this.mapper = mapper.IsNotNull(nameof(mapper));
            this.mapperContext = mapperContext.IsNotNull(nameof(mapperContext));
            this.modelService = modelService.IsNotNull(nameof(modelService));
            this.eventService = eventService.IsNotNull(nameof(eventService));
            this.safWrapper = safWrapper.IsNotNull(nameof(safWrapper));
            this.manipulatorFactory = manipulatorFactory.IsNotNull(nameof(manipulatorFactory));
        }

        /// <summary>
        /// Reads the specified excel file into the core model.
        /// </summary>
        /// <param name="excelFile">The excel file.</param>
        /// <returns>The result.</returns>
        public ImportResult Read(Stream excelFile)
        {
            // Uses a default ExcelImportControl, whose Validity and TargetVersion must still pass
            // GuardInput.
            return Read(excelFile, new ExcelImportControl());
        }

        /// <summary>
        /// Reads the specified excel file into the core model.
        /// </summary>
        public ImportResult Read(Stream excelFile, ExcelImportControl options)
        {
            // The END trace has no try/finally around it, so it is published only when reading
            // completes without an exception.
            eventService.Publish(LogEvent.Trace($"START IExcelReader.Read(Stream, {options})"));
            GuardInput(excelFile, options);
            ImportResult importResult = ReadInternal(excelFile, options);
            eventService.Publish(LogEvent.Trace($"END IExcelReader.Read(Stream, {options})"));
            return importResult;
        }

        private void GuardInput(Stream excelFile, ExcelImportControl options)
        {
            excelFile.IsReadable(nameof(excelFile));
            options.IsNotNull(nameof(options));
            // Validity must be a defined enum value, because CreateImportResult compares it to
            // decide whether errors throw.
            options.Validity.IsDefined("options.Validity");
            options.TargetVersion.IsNotNull("options.TargetVersion");
        }

        private ImportResult ReadInternal(Stream excelFile, ExcelImportControl options)
        {
            ExcelModel excelModel = ExecuteWrapper(excelFile, options.TargetVersion);
            ImportResult importResult = MapToCore(excelModel, options);
            // Records the version the wrapper reports for the workbook; the workbook itself was
            // imported against options.TargetVersion.
            importResult.Metadata.Add("OriginalVersion", excelModel.OriginalVersion);
            return importResult;
        }




        private ExcelModel ExecuteWrapper(Stream excelFile, Version targetVersion)
        {
            eventService.Publish(LogEvent.Trace($"START ISafModuleWrapper.Import(Stream, {targetVersion})"));
            ExcelModel model = null;

            // The wrapper's import runs inside a CultureInfoUse scope for InvariantCulture, so its
            // parsing does not depend on the calling thread's culture.
            using (new CultureInfoUse(CultureInfo.InvariantCulture))
            {
                model = safWrapper.Import(excelFile, targetVersion);
            }

            eventService.Publish(LogEvent.Trace($"END ISafModuleWrapper.Import(Stream, {targetVersion})"));
            return model;
        }

        private ImportResult MapToCore(ExcelModel model, ExcelImportControl options)
        {
            eventService.Publish(LogEvent.Debug($"Mapping excel objects to ADM, import validity is {options.Validity}"));
            // This list is mutable because HandleMappingException appends mapping errors to it
            // during the object loop.
            List<ValidationResult> excelValidationResults = new List<ValidationResult>(model.ValidationErrors.Select(safWrapper.ConvertSafValidationResult).ToArray());
            AnalysisModel analysisModel = CreateAnalysisModelFromExcelModel(model, excelValidationResults, options);

            return CreateImportResult(analysisModel, excelValidationResults, options);
        }

        private IObjectIdentifier ConvertSafObjectToObjectIdentifier(ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject value)
        {
            return new AnalysisObjectIdentifier(value.ObjectIdentifier, value.ObjectName, value.ObjectGrouping);
        }

        private void SetupMapperContext(ExcelImportControl options, ExcelModel model)
        {
            // This must be set before the object loop, since mapping runs against this shared
            // context.
            mapperContext.AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased = options.AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased;
            mapperContext.SystemOfUnits = model.SystemOfUnits;
        }

        /// <summary>
        /// Objects the workbook keeps on several sheets (cross-section definitions, proxy element
        /// vertices and faces) are put together again; the parts are not mapped on their own.
        /// </summary>
        private IExcelObject Implode(IExcelObject obj, IReadOnlyList<IExcelModuleObject> allObjects)
        {
            // An object is left unchanged when there is no manipulator for its type or when the
            // manipulator's Implode returns null.
            return manipulatorFactory.GetManipulator(obj.GetType())?.Implode(obj, allObjects) ?? obj;
        }

        private AnalysisModel CreateAnalysisModelFromExcelModel(ExcelModel model, List<ValidationResult> excelValidationResults, ExcelImportControl options)
        {
            AnalysisModel analysisModel = new AnalysisModel();
            // Clearing here stops named references and cached subsoils from an earlier read from
            // being resolved in this one.
            mapper.ClearReferencesMap();
            SetupMapperContext(options, model);

            // Only IExcelObject entries are mapped, but the full object list, including other
            // entries, is passed to Implode so parts spread over several sheets can be found.
            // Select is lazy, so each object is reassembled just before it is mapped.
            foreach (var obj in model.Objects.OfType<IExcelObject>().Select(obj => Implode(obj, model.Objects)))
            {
                IAnalysisObject analysisObject =
                    MapObject(obj, excelValidationResults);

                AddItemToAnalysisModel(obj, analysisObject, analysisModel);
            }

            return analysisModel;
        }

        private IAnalysisObject MapObject(ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject obj, List<ValidationResult> excelValidationResults)
        {
            try
            {
                // Only ExcelObjectMapperException is caught; any other exception ends the whole
                // read.
                return mapper.Map<IAnalysisObject>(obj);
            }
            catch (ExcelObjectMapperException excelObjectMapperException)
            {
                HandleMappingException(obj, excelObjectMapperException, excelValidationResults);
            }

            // A null result means the object failed to map, and AddItemToAnalysisModel then skips
            // it.
            return null;
        }


        private void HandleMappingException(ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject obj, ExcelObjectMapperException excelObjectMapperException, List<ValidationResult> excelValidationResults)
        {
            // For example, an unmapped type X yields an Error result with code "ERR_UNKNOWN" and
            // text "Failed to map X because: Could not find a mapper for type X.", tied to the
            // object's identifier, name and grouping.
            excelValidationResults.Add(
            new ValidationResult(
                ConvertSafObjectToObjectIdentifier(obj),
                new ValidationMessageBase(
                        "Unknown",
                        $"Failed to map {obj.GetType().Name} because: {excelObjectMapperException.Message}",
                        "ERR_UNKNOWN",
                        new Dictionary<string, object>()),
                ValidationMessageSeverity.Error));
            eventService.Publish(LogEvent.Error(excelObjectMapperException.Message));
        }

        private void AddItemToAnalysisModel(ModelExchanger.Excel.DataAccess.Models.Interfaces.IExcelModuleObject obj, IAnalysisObject analysisObject, AnalysisModel analysisModel)
        {
            // Null results from failed mappings are skipped, and so are results that are
            // AutoMapper proxy objects.
            if (analysisObject != null && !(analysisObject is AutoMapper.Execution.ProxyBase))
            {
                modelService.AddItemToModel(analysisModel, analysisObject, ConvertSafObjectToObjectIdentifier(obj));
            }
        }


        private ImportResult CreateImportResult(AnalysisModel analysisModel, List<ValidationResult> excelValidationResults, ExcelImportControl options)
        {
            // Workbook and mapping errors come first in the combined list, followed by the
            // validation results the model produced.
            ImportResult importResult = new ImportResult(analysisModel, excelValidationResults.Concat(analysisModel.ValidationResults).ToArray());

            // With ThrowExceptionForInvalidModel, any error makes the import throw; with other Validity values the
            // result is returned and the errors travel inside it.
            if (options.Validity == AnalysisModelImportValidity.ThrowExceptionForInvalidModel && importResult.Errors.Count > 0)
            {
                // The inner ValidationException carries both the formatted text and the array of
                // all validation results, not only the errors.
                throw new ModelExchangerException("The excel file contains errors which must be resolved before you can continue. See the inner exception for more details.", new ValidationException(GarveNor.FluentValidation.ValidationResult.Format(importResult.ValidationResults), importResult.ValidationResults.ToArray()));
            }

            return importResult;
        }



    }
}
