/*
 * Serializes an analysis model, or a list of analysis objects, to JSON text or into a caller's
 * stream using the factory's export settings. The model overloads enforce the model's validity,
 * then pass its ToList result to the matching list overload. Every path therefore ends in one of
 * the two list serializers.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarveNor.CodeContracts;
using Newtonsoft.Json;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Json.Conversion.Contracts;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;

namespace ModelExchanger.Json.Conversion.Implementation
{
    public sealed class JsonExportService : IJsonExportService
    {
        private readonly IJsonSerializerSettingsFactory settingsFactory;

        public JsonExportService(IJsonSerializerSettingsFactory settingsFactory)
        {
            this.settingsFactory = settingsFactory.IsNotNull(nameof(settingsFactory));
        }

        public string Export(AnalysisModel model)
        {
            model.IsNotNull(nameof(model));
            // Runs before any serialization, so anything it raises stops the export before output
            // is produced.
            model.EnforceModelValidity();
            return Export(model.ToList());
        }

        public void Export(AnalysisModel model, Stream exportTo)
        {
            model.IsNotNull(nameof(model));
            exportTo.IsNotNull(nameof(exportTo));
            model.EnforceModelValidity();
            Export(model.ToList(), exportTo);
        }

        public string Export(IReadOnlyList<IAnalysisObject> objects)
        {
            objects.IsNotNull(nameof(objects));

            var serializedJson = JsonConvert.SerializeObject(objects, settingsFactory.GetExportSettings());
            return serializedJson;
        }

        public void Export(IReadOnlyList<IAnalysisObject> objects, Stream exportTo)
        {
            objects.IsNotNull(nameof(objects));
            exportTo.IsNotNull(nameof(exportTo));
            // Rejected up front; a read-only stream would otherwise fail only at the final copy.
            if (!exportTo.CanWrite)
            {
                throw new System.ArgumentException($"Provided stream must be writable");
            }

            // The JSON is built in memory first, so a failure in Serialize leaves exportTo
            // untouched and only a complete document is copied.
            using (var outputStream = new MemoryStream())
            {
                using (var sw = new StreamWriter(outputStream))
                {
                    using (var writer = new JsonTextWriter(sw))
                    {
                        var serializer = JsonSerializer.Create(settingsFactory.GetExportSettings());
                        serializer.Serialize(writer, objects);
                        // Both flushes push buffered characters into outputStream; without them
                        // the copy would miss the tail of the JSON.
                        writer.Flush();
                        sw.Flush();
                        
                        // Rewinding is needed, or CopyTo would start at the end and copy nothing.
                        // exportTo itself is neither rewound nor closed.
                        outputStream.Seek(0, SeekOrigin.Begin);
                        outputStream.CopyTo(exportTo);
                    }
                }
            }
        }
    }
}
