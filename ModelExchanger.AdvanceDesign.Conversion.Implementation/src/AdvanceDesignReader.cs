/*
 * Imports an AdvanceDesign stream into an analysis model. The file reader parses the stream, and
 * the retriever service adds derived objects. The objects are then ordered by the type dependency
 * tree and each is mapped into the analysis model. A failed mapping becomes an Error-severity
 * validation result instead of stopping the import. At the end the caller's validity setting
 * decides whether errors are returned with the model or thrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using GarveNor.Mappers;
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation
{
   public sealed class AdvanceDesignReader : IAdvanceDesignReader
   {
      private readonly IAdvanceDesignFileReader fileReader;
      private readonly IAutoMapperWrapper mapper;
      private readonly IAnalysisModelService modelService;
      private readonly IAdvanceDesignObjectConfigurator objectConfigurator;
      private readonly IAdvanceDesignRetrieverService retrieverService;

      public AdvanceDesignReader(IAdvanceDesignFileReader fileReader, IAutoMapperWrapper mapper, IAnalysisModelService modelService,
         IAdvanceDesignObjectConfigurator objectConfigurator, IAdvanceDesignRetrieverService retrieverService)
      {
         this.fileReader = Guard.IsNotNull(fileReader, nameof(fileReader));
         this.mapper = Guard.IsNotNull(mapper, nameof(mapper));
         this.modelService = Guard.IsNotNull(modelService, nameof(modelService));
         this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
         this.retrieverService = Guard.IsNotNull(retrieverService, nameof(retrieverService));
      }

      public ImportResult Read(Stream stream, AnalysisModelImportValidity validity)
      {
         Guard.IsReadable(stream, nameof(stream));
         Guard.IsDefined(validity, nameof(validity));

         AdvanceDesignModel model = fileReader.Read(stream);
         // Retrievers run on the parsed model before mapping, so derived objects such as shared
         // coordinates exist when the objects that reference them are converted.
         model = retrieverService.RetrieveAllObjects(model);
         return MapToAnalysisModel(model, validity);
      }

      private void AddModelInformation(AnalysisModel model, AdvanceDesignModelInformation modelInformation)
      {
         modelService.AddItemToModel(model, mapper.Map<ProjectInformation>(modelInformation), null);
         modelService.AddItemToModel(model, mapper.Map<ModelInformation>(modelInformation), null);
      }

      private ImportResult MapToAnalysisModel(AdvanceDesignModel model, AnalysisModelImportValidity validity)
      {
         // Objects whose type matches no entry of the dependency tree are left out here and are
         // never mapped.
         var objects = SortAdvanceDesignObjects(model);

         // The file reader's own results are copied first, and the analysis model's results are
         // appended after the mapping, so read warnings come before model warnings in the final
         // list.
         var warnings = new List<ValidationResult>(model.ValidationResults);
         var analysisModel = new AnalysisModel();

         // The mapper's reference map is reset before any object of this import is mapped.
         mapper.ClearReferencesMap();
         foreach (var advanceDesignObject in objects)
         {
            try
            {
               // Model information is not mapped as a single analysis object. It is split into a
               // ProjectInformation item and a ModelInformation item, both mapped from the same
               // source.
               if (advanceDesignObject is AdvanceDesignModelInformation modelInformation)
               {
                  AddModelInformation(analysisModel, modelInformation);
                  continue;
               }

               modelService.AddItemToModel(analysisModel, mapper.Map<IAnalysisObject>(advanceDesignObject), null);
            }
            catch (AutoMapperMappingException ex)
            {
               // The failure is recorded against the object that caused it, and the loop moves on,
               // so one unmappable object does not prevent the rest from converting.
               ProcessAutoMapperException(warnings, ex, advanceDesignObject);
            }
         }

         var result = new ImportResult(analysisModel, warnings.Concat(analysisModel.ValidationResults).ToArray());
         // When result.Errors is not empty and the caller asked for ThrowExceptionForInvalidModel,
         // all collected results are formatted into a ValidationException that is carried as the
         // inner exception. With any other validity the model is returned with its errors
         // attached.
         if (validity == AnalysisModelImportValidity.ThrowExceptionForInvalidModel && result.Errors.Count > 0)
         {
            throw new ModelExchangerException(
               "The AdvanceDesign file contains errors, which must be resolved before you can continue with conversion. See the inner exception for more details.",
               new ValidationException(ValidationResult.Format(result.ValidationResults), result.ValidationResults.ToArray()));
         }

         return result;
      }

      /// <summary>
      /// Prefers the inner exception's message when there is one, and otherwise uses the mapping
      /// exception's own message. For example, a failure on a Beam object yields "Failed to map
      /// Beam because: …" with code ERR_UNKNOWN and an empty parameter dictionary.
      /// </summary>
      private void ProcessAutoMapperException(List<ValidationResult> validationResults, AutoMapperMappingException exception,
         IAdvanceDesignModuleObject obj)
      {
         if (exception.InnerException != null)
         {
            validationResults.Add(new ValidationResult(obj,
               new GarveNor.Validation.Messages.ValidationMessageBase("Unknown",
                  $"Failed to map {obj.GetType().Name} because: {exception.InnerException.Message}",
                  "ERR_UNKNOWN",
                  new Dictionary<string, object>()),
               ValidationMessageSeverity.Error));
         }
         else
         {
            validationResults.Add(new ValidationResult(obj,
               new GarveNor.Validation.Messages.ValidationMessageBase("Unknown",
                  $"Failed to map {obj.GetType().Name} because: {exception.Message}",
                  "ERR_UNKNOWN",
                  new Dictionary<string, object>()),
               ValidationMessageSeverity.Error));
         }
      }

      /// <summary>
      ///    Sorts the ADOs in the model according to the object dependency tree, so that the objects an ADO references have been mapped into
      ///    the analytical objects before the ADO itself is converted. ADOs of the same type keep the order in which they appear in the model.
      /// </summary>
      /// <param name="model">The model to be sorted.</param>
      /// <returns>A new sorted array of objects.</returns>
      private IReadOnlyList<IAdvanceDesignObject> SortAdvanceDesignObjects(AdvanceDesignModel model)
      {
         var advanceDesignObjects = new List<IAdvanceDesignModuleObject>();
         // The queue yields types in dependency order. Each dequeue pulls in every model object of
         // that type, in model order.
         var depthQueue = objectConfigurator.GetTypeDependencyTree();

         // For each type in the dependency tree, all ADOs of a specific type are found from the model and added to the sorted list
         while (depthQueue.Count > 0)
         {
            var depthType = depthQueue.Dequeue();
            // IsAssignableFrom also matches subclasses and implementers, so a queued base or
            // interface type collects every object derived from it.
            var sortByType = model.Objects
               .Where(obj => depthType.IsAssignableFrom(obj.GetType())).ToList();
            advanceDesignObjects.AddRange(sortByType);
         }

         // Only items that also implement IAdvanceDesignObject survive this filter.
         return advanceDesignObjects.OfType<IAdvanceDesignObject>().ToList();
      }
   }
}
