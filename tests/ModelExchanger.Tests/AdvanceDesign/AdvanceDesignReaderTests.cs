/*
 * Tests the text-format structural reader end to end. Each test edits the sample frame text by
 * string replacement, reads it through a reader resolved from the module's bootstrapper, and
 * checks the resulting analysis model or its errors. The first test checks names, materials,
 * cross-sections, layers and the slab. The second appends a free-form section and checks its
 * polygon points. The last shows the two validity modes: one returns the errors, the other throws.
 */
using System.IO;
using System.Linq;
using System.Text;
using GarveNor.Exceptions;
using GarveNor.IOC;
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using Xunit;

namespace ModelExchanger.Tests.AdvanceDesign
{
    public class AdvanceDesignReaderTests
    {
        /// <summary>
        /// Loaded once for the whole class from a path relative to the working directory, so the
        /// file has to sit beside the test output.
        /// </summary>
        private static readonly string Frame = File.ReadAllText(Path.Combine("AdvanceDesign", "frame.txt"));

        private static ImportResult Read(string text, AnalysisModelImportValidity validity)
        {
            IBootstrapper bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(AdvanceDesignModuleBootstrapper).Assembly);
            // The text goes into the stream as UTF-8 bytes. Both the scope and the stream are
            // disposed as soon as Read has returned its result.
            using (var scope = bootstrapper.CreateThreadedScope())
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                return scope.GetService<IAdvanceDesignReader>().Read(stream, validity);
        }

        [Fact]
        public void TextExportImportsWithItsObjectsNamesAndReferences()
        {
            ImportResult result = Read(Frame, AnalysisModelImportValidity.ThrowExceptionForInvalidModel);
            var model = result.AnalysisModel;

            Assert.Empty(result.Errors);
            Assert.Equal("Sample frame", model.ModelInformation.Name);
            // The names are sorted before comparing, so the order in which the reader adds objects
            // does not matter.
            Assert.Equal(new[] { "C30", "S235" }, model.OfType<StructuralMaterial>().Select(m => m.Name).OrderBy(n => n));
            var beams = model.OfType<StructuralCurveMember>().ToDictionary(b => b.Name);
            Assert.Equal(new[] { "Beam_1", "Column_2" }, beams.Keys.OrderBy(n => n));
            // The test expects each cross-section name to be built from the section name and the
            // material name, so IPE300 with S235 gives IPE300_S235.
            Assert.Equal("IPE300_S235", beams["Beam_1"].CrossSection.Name);
            Assert.Equal("R30*50_S235", beams["Column_2"].CrossSection.Name);
            Assert.Equal("S235", beams["Column_2"].CrossSection.Material.Name);
            Assert.Equal("Level 1", beams["Beam_1"].Layer);
            var slab = Assert.Single(model.OfType<StructuralSurfaceMember>());
            Assert.Equal("C30", slab.Material.Name);
            Assert.Equal(4, slab.Edges.Count);
            // The thickness is compared in meters to 9 decimal places, so 0.2 m passes despite
            // floating-point rounding.
            Assert.Equal(0.2, slab.Thickness.ThicknessFirst.Meters, 9);
        }

        [Fact]
        public void FreeFormSectionGivesItsPointsCounterClockwise()
        {
            // An "F" shape: the point count, then X Y pairs in cm; the points are mirrored in X.
            string withBrace = Frame.Replace("###LINEAR_ELT_OFFSET", "3 0 0 0 0 0 0 S235 T1 T1 0 0 0 Brace 0 0 0 0 0 1\n###LINEAR_ELT_OFFSET")
                                    .Replace("2 0 0 0 0 0\n##PLANAR", "2 0 0 0 0 0\n3 0 0 0 0 0\n##PLANAR")
                                    .Replace("##3DPOLYGON", "3 ELT_LIN 5 0 0 5 0 3\n##3DPOLYGON")
                                    + "T1 F 3 0 0 -20 0 -20 30\n";

            // The edits insert records before the ###LINEAR_ELT_OFFSET, ##PLANAR and ##3DPOLYGON
            // markers for an element named Brace that uses section T1, and append the T1 section
            // at the end of the text.
            ImportResult result = Read(withBrace, AnalysisModelImportValidity.ThrowExceptionForInvalidModel);

            var section = Assert.IsType<StructuralGeneralCrossSection>(result.AnalysisModel.OfType<StructuralCurveMember>().Single(b => b.Name == "Brace_3").CrossSection);
            var polygon = Assert.Single(section.Definition.PolygonDefinitions);
            // Traced: the points 0 0, -20 0 and -20 30 cm, mirrored in X, become 0 0, 20 0 and 20
            // 30 cm, which is 0 0, 0.2 0 and 0.2 0.3 m, running counter-clockwise. Adding 0.0
            // turns a negative zero into 0, so it is not printed as -0.
            Assert.Equal(new[] { "0 0", "0.2 0", "0.2 0.3" }, polygon.Points.Select(p => $"{p.CoordinateX.Meters + 0.0:0.###} {p.CoordinateY.Meters + 0.0:0.###}"));
        }

        [Fact]
        public void ElementNamingAMissingMaterialGivesTheValidationErrorOrThrows()
        {
            // Only the material in one element's row changes. S355 is not among the file's
            // materials, so that reference cannot be resolved.
            string broken = Frame.Replace("0 S235 IPE300 IPE300", "0 S355 IPE300 IPE300");

            ImportResult result = Read(broken, AnalysisModelImportValidity.AllowInvalidModel);
            Assert.Contains(result.Errors, e => e.ToString().Contains("S355"));

            // In the throwing mode the outer exception is ModelExchangerException, and the
            // ValidationException is carried as its inner exception.
            var exception = Assert.Throws<ModelExchangerException>(() => Read(broken, AnalysisModelImportValidity.ThrowExceptionForInvalidModel));
            Assert.IsType<ValidationException>(exception.InnerException);
        }
    }
}
