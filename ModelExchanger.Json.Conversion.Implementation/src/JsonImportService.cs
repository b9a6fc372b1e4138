/*
 * Turns a JSON array of analysis objects into an AnalysisModel or into a plain list, using the
 * factory's import settings. The model-building overloads deserialize to IAnalysisObject[] and
 * reorder the items with the reference sorter. They then hand the items to the model service to
 * add to a new model and enforce model validity. The overloads that take an existing model only
 * deserialize and return the items in file order, without sorting, adding or validity checks.
 * Elements are requested as IAnalysisObject, which is the case AnalysisObjectFromJsonConverter
 * resolves through its type resolver.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Json.Conversion.Contracts;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using Newtonsoft.Json;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public sealed class JsonImportService : IJsonImportService
    {
        private readonly IAnalysisModelReferenceSorter referenceSorter;
        private readonly IJsonSerializerSettingsFactory settingsFactory;
        private readonly IAnalysisModelService modelService;

        public JsonImportService(IJsonSerializerSettingsFactory settingsFactory, IAnalysisModelService modelService,
            IAnalysisModelReferenceSorter referenceSorter)
        {
            this.referenceSorter = referenceSorter.IsNotNull(nameof(referenceSorter));
            this.settingsFactory = settingsFactory.IsNotNull(nameof(settingsFactory));
            this.modelService = modelService.IsNotNull(nameof(modelService));
        }

        public AnalysisModel Import(string json)
        {
            json.IsNotNullOrWhiteSpace(nameof(json));

            var deserializedObject = JsonConvert.DeserializeObject<IAnalysisObject[]>(json, settingsFactory
            .GetImportSettings());

            // The model service receives the items in the sorter's order, not in the order they
            // appear in the JSON.
            deserializedObject = referenceSorter.Sort(deserializedObject).ToArray();

            var model = new AnalysisModel();
            modelService.AddItemsToModel(model, deserializedObject);

            // Validity is checked only after all items are added, so the checks see the complete
            // model.
            model.EnforceModelValidity();
            return model;
        }

        public AnalysisModel Import(Stream stream)
        {
            stream.IsNotNull(nameof(stream));
            if (!stream.CanRead)
            {
                throw new System.ArgumentException($"Provided stream must be readable");
            }

            var analysisModel = new AnalysisModel();
            // Disposing the StreamReader also closes the caller's stream, so the stream cannot be
            // reused after this call.
            using (var sr = new StreamReader(stream))
            {
                using (var reader = new JsonTextReader(sr))
                {
                    var serializer = JsonSerializer.Create(settingsFactory.GetImportSettings());
                    var deserializedObject = serializer.Deserialize<IAnalysisObject[]>(reader);
                    deserializedObject = referenceSorter.Sort(deserializedObject).ToArray();
                    modelService.AddItemsToModel(analysisModel, deserializedObject);
                }
            }
            // Runs after the reader is disposed, when the model is already fully populated.
            analysisModel.EnforceModelValidity();
            return analysisModel;
        }

        [Description("https://tfs.example:8081/tfs/Projects/ModelExchanger/_workitems/edit/1543")]
        public IReadOnlyList<IAnalysisObject> Import(string json, AnalysisModel existingModel)
        {
            json.IsNotNullOrWhiteSpace(nameof(json));
            existingModel.IsNotNull(nameof(existingModel));

            var deserializedObject = JsonConvert.DeserializeObject<IAnalysisObject[]>(json, settingsFactory
            .GetImportSettings());

            return deserializedObject.ToList();
        }

        [Description("https://tfs.example:8081/tfs/Projects/ModelExchanger/_workitems/edit/1543")]
        public IReadOnlyList<IAnalysisObject> Import(Stream stream, AnalysisModel existingModel)
        {
            stream.IsNotNull(nameof(stream));
            existingModel.IsNotNull(nameof(existingModel));

            if (!stream.CanRead)
            {
                throw new System.ArgumentException($"Provided stream must be readable");
            }

            // The empty list is only a starting value; it is replaced by the deserialized items,
            // or the exception propagates.
            IReadOnlyList<IAnalysisObject> deserializedObject = new List<IAnalysisObject>();
            // As in the model-building overload, the caller's stream is closed when this block
            // ends.
            using (var sr = new StreamReader(stream))
            {
                using (var reader = new JsonTextReader(sr))
                {
                    var serializer = JsonSerializer.Create(settingsFactory.GetImportSettings());
                    var jsonObject = serializer.Deserialize<IAnalysisObject[]>(reader);
                    deserializedObject = jsonObject.ToList();
                }
            }
            return deserializedObject;
        }
    }
}
