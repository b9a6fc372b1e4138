/*
 * Round-trips a sample house model through the JSON export and import, and checks the import's
 * rules. ExportHouse builds and validates the model in a threaded scope and returns it together
 * with its JSON text. The tests then edit that text as a JSON array, import it in an async scope,
 * and compare the result with the original by id. References reduces an object to the ids of the
 * objects it points at, so an original and its copy can be compared as strings.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GarveNor.Exceptions;
using GarveNor.IOC;
using Json.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Json.Conversion.Contracts;
using Xunit;

namespace ModelExchanger.Tests.Json
{
    public class JsonConversionTests
    {
        /// <summary>
        /// One bootstrapper is shared by every test in the class; each export and each import opens
        /// its own scope on it.
        /// </summary>
        private static readonly IBootstrapper Bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly);

        /// <summary>The House as the GUI builds it, exported to JSON as the export screen does.</summary>
        internal static (AnalysisModel Model, string Json) ExportHouse()
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
            {
                var service = scope.GetService<IAnalysisModelService>();
                AnalysisModel model = new House().Construct(service);
                // When the house brings no model information, one named Analytical model is added
                // before validation.
                if (model.ModelInformation == null)
                    service.AddItemToModel(model, new ModelInformation(Guid.NewGuid(), "Analytical model"));
                service.ValidateModel(model);
                // The model is validated and its validity enforced before export, so the JSON that
                // the tests edit comes from the model in that state.
                model.EnforceModelValidity();
                using (var stream = new MemoryStream())
                {
                    scope.GetService<IJsonExportService>().Export(model, stream);
                    // The bytes are decoded as UTF-8, the same encoding that Import uses to turn
                    // the text back into bytes.
                    return (model, Encoding.UTF8.GetString(stream.ToArray()));
                }
            }
        }

        private static AnalysisModel Import(string json)
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
                return scope.GetService<IJsonImportService>().Import(new MemoryStream(Encoding.UTF8.GetBytes(json)));
        }

        /// <summary>
        /// Takes every non-indexed property typed as an analysis object and joins the referenced
        /// ids with commas. A null reference adds an empty entry, so positions still line up:
        /// properties holding id a and null give "a,".
        /// </summary>
        private static string References(IAnalysisObject analysisObject) =>
            string.Join(",", analysisObject.GetType().GetProperties()
                                           .Where(p => typeof(IAnalysisObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                                           .Select(p => (p.GetValue(analysisObject) as IAnalysisObject)?.Id));

        [Fact]
        public void HouseExportedAndImportedKeepsEveryObjectNameAndReference()
        {
            var (house, json) = ExportHouse();

            AnalysisModel imported = Import(json);

            Assert.Equal(house.Count, imported.Count);
            var byId = imported.ToDictionary(o => o.Id);
            foreach (IAnalysisObject original in house)
            {
                // Every original id must be present in the import; a missing one makes the indexer
                // throw KeyNotFoundException.
                IAnalysisObject copy = byId[original.Id];
                Assert.Equal(original.GetType(), copy.GetType());
                Assert.Equal(original.Name, copy.Name);
                Assert.Equal(References(original), References(copy));
                // Each referenced object must be the very instance the import holds under that id,
                // not a separate object that only has the same id.
                Assert.All(copy.GetType().GetProperties().Where(p => typeof(IAnalysisObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                               .Select(p => p.GetValue(copy)).OfType<IAnalysisObject>(), value => Assert.Same(byId[value.Id], value));
            }
        }

        [Fact]
        public void FileReferringToAnObjectItDoesNotHoldFailsValidation()
        {
            var (house, json) = ExportHouse();
            // Picks the first material whose id appears quoted in the JSON, then removes every
            // array entry with that id. The remaining objects therefore still refer to a material
            // the file no longer holds.
            var material = house.OfType<StructuralMaterial>().First(m => json.Contains("\"" + m.Id + "\""));
            var objects = Newtonsoft.Json.Linq.JArray.Parse(json);
            objects.Where(o => (string)o["id"] == material.Id.ToString()).ToList().ForEach(o => o.Remove());

            var exception = Assert.Throws<ModelExchangerException>(() => Import(objects.ToString()));
            Assert.IsType<ValidationException>(exception.InnerException);
            // The validation message must name the missing material.
            Assert.Contains(material.Name, exception.InnerException.Message);
        }

        [Fact]
        public void FreeSurfaceLoadWithoutDistributionIsReadAsUniformWithItsValue()
        {
            var (house, json) = ExportHouse();
            var objects = Newtonsoft.Json.Linq.JArray.Parse(json);
            // Takes the first free surface load in the file and deletes only the distribution
            // field of its load definition.
            var load = objects.First(o => (string)o["analysisObjectType"] == nameof(StructuralSurfaceActionFree));
            ((Newtonsoft.Json.Linq.JObject)load["loadDefinition"]).Remove("distribution");

            var copy = Import(objects.ToString()).OfType<StructuralSurfaceActionFree>().Single(a => a.Id == (Guid)load["id"]);

            // The imported load definition must equal the original house's, so the house's own
            // load must already match what the reader assumes when the field is absent.
            Assert.Equal(house.OfType<StructuralSurfaceActionFree>().Single(a => a.Id == copy.Id).LoadDefinition, copy.LoadDefinition);
        }

        [Fact]
        public void UnknownObjectTypeIsRefused()
        {
            string json = "[{\"analysisObjectType\":\"NoSuchObject\",\"id\":\"" + Guid.NewGuid() + "\",\"name\":\"X\"}]";

            var exception = Assert.ThrowsAny<Exception>(() => Import(json));

            // The ArgumentException may arrive directly or as the inner exception of another
            // exception; both forms are accepted.
            var argumentException = Assert.IsType<ArgumentException>(exception is ArgumentException ? exception : exception.InnerException);
            Assert.Contains("NoSuchObject was not found in list of registered types", argumentException.Message);
        }
    }
}
