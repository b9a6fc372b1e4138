/*
 * Round-trips Excel workbooks through the export and import services, which are resolved from a
 * dependency-injection scope. The tests check that objects and values survive, that edited cells
 * produce validation results or defaults, and that version-dependent columns and compatibility
 * steps behave as expected. Export writes a fixed model plus any extra objects to bytes, Edit
 * reopens those bytes with EPPlus to change cells, and Import reads the result back. Each helper
 * opens and disposes its own scope or package, so tests share only the static bootstrapper and
 * pass workbooks around as byte arrays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Bootstrappers;
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility;
using ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.EnumMapping;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using OfficeOpenXml;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.Excel
{
    public class ExcelDataAccessTests
    {
        /// <summary>
        /// Created once for the class; each helper calls CreateScope on it, so the services
        /// resolved in one call are disposed along with that scope.
        /// </summary>
        private static readonly SimpleInjectorBootstrapper Bootstrapper = new SimpleInjectorBootstrapper();

        /// <summary>
        /// Built anew on every call so no test can alter another's objects. The beam's length,
        /// sqrt(34) m, is the distance from N1 (0,0,0) to N2 (5,0,3): 5² + 3² = 34. Its node list
        /// refers to N1 and N2 by name, and the cross-section refers to S235.
        /// </summary>
        private static List<IExcelModuleObject> Objects() => new List<IExcelModuleObject>
        {
            new ExcelStructuralMaterial { Name = "S235", Type = "Steel", Quality = "S 235", UnitMass = Density.FromKilogramsPerCubicMeter(7850), EModulus = Pressure.FromMegapascals(210000), GModulus = Pressure.FromMegapascals(81000), PoissonCoefficient = 0.3, ThermalExpansion = CoefficientOfThermalExpansion.FromPerKelvin(1.2e-5) },
            new ExcelStructuralCrossSection { Name = "CS1", Material = "S235", CrossSectionType = "Parametric", Shape = "Rectangle", Parameters = new[] { Length.FromMillimeters(300), Length.FromMillimeters(500) } },
            new ExcelStructuralPointConnection { Name = "N1", X = Length.Zero, Y = Length.Zero, Z = Length.Zero },
            new ExcelStructuralPointConnection { Name = "N2", X = Length.FromMeters(5), Y = Length.Zero, Z = Length.FromMeters(3) },
            new ExcelStructuralCurveMember { Name = "B1", CrossSection = "CS1", Type = "Beam", Nodes = "N1;N2", Segments = "Line", GeometricalShape = "Line", Length = Length.FromMeters(Math.Sqrt(34)), LCSAdjustmentLCS = "VectorZ", LCSAdjustmentX = Length.Zero, LCSAdjustmentY = Length.Zero, LCSAdjustmentZ = Length.FromMeters(1), SystemLine = "Centre", AnalysisEccentricityYBegin = Length.FromMillimeters(50) }
        };

        private static byte[] Export(Version version, params IExcelModuleObject[] more)
        {
            using (var scope = (IDisposable)Bootstrapper.CreateScope())
            using (var stream = new MemoryStream())
            {
                var service = (IExcelExportService)((IServiceProvider)scope).GetService(typeof(IExcelExportService));
                // Extra objects are appended after the base five. The export must report success,
                // so a failed write stops the test here rather than at import.
                Assert.True(service.Export(stream, new ExcelModel(Objects().Concat(more).ToList(), new List<ValidationResult>(), SystemOfUnits.Metric), version).IsSuccess);
                return stream.ToArray();
            }
        }

        private static ExcelModel Import(byte[] workbook)
        {
            using (var scope = (IDisposable)Bootstrapper.CreateScope())
                return ((IExcelImportService)((IServiceProvider)scope).GetService(typeof(IExcelImportService))).Import(new MemoryStream(workbook));
        }

        private static byte[] Edit(byte[] workbook, Action<ExcelPackage> edit)
        {
            using (var package = new ExcelPackage(new MemoryStream(workbook)))
            {
                edit(package);
                // GetAsByteArray saves the package, so the returned bytes include whatever the
                // edit action changed.
                return package.GetAsByteArray();
            }
        }

        private static ExcelRange Cell(ExcelPackage package, string sheet, string header, int row = 2)
        {
            var worksheet = package.Workbook.Worksheets[sheet];
            // Picks the leftmost column whose row-1 header starts with the given text, so a prefix
            // shared by several headers takes the first one. First throws if no header matches.
            // The default row 2 is the first data row below the header row.
            int column = Enumerable.Range(1, worksheet.Dimension.End.Column).First(c => worksheet.Cells[1, c].Text.StartsWith(header));
            return worksheet.Cells[row, column];
        }

        [Fact]
        public void ExcelModelWrittenAndReadBackKeepsItsObjectsAndValues()
        {
            ExcelModel model = Import(Export(new Version(2, 0, 0)));

            Assert.Empty(model.ValidationErrors);
            // Only the five base names are expected; sorting makes the check independent of sheet
            // and row order.
            Assert.Equal(new[] { "B1", "CS1", "N1", "N2", "S235" }, model.Objects.Select(o => ((IExcelObject)o).Name).OrderBy(n => n));
            var member = model.Objects.OfType<ExcelStructuralCurveMember>().Single();
            Assert.Equal("N1;N2", member.Nodes);
            // The 50 mm written must read back as 50 mm to six decimal places, which shows the
            // unit survives the round trip.
            Assert.Equal(50d, member.AnalysisEccentricityYBegin.Millimeters, 6);
            var crossSection = model.Objects.OfType<ExcelStructuralCrossSection>().Single();
            Assert.Equal(new[] { 300d, 500d }, crossSection.Parameters.Select(p => p.Millimeters));
            Assert.Equal(3d, model.Objects.OfType<ExcelStructuralPointConnection>().Single(n => n.Name == "N2").Z.Value.Meters, 9);
        }

        [Fact]
        public void BrokenReferenceAndUnknownEnumValueGiveValidationResults()
        {
            byte[] workbook = Edit(Export(new Version(2, 0, 0)), package =>
            {
                // N9 is not among the exported nodes, and Plastic is not a known material type;
                // both must appear in the formatted validation text.
                Cell(package, "StructuralCurveMember", "Nodes").Value = "N1;N9";
                Cell(package, "StructuralMaterial", "Type").Value = "Plastic";
            });

            string results = ValidationResult.Format(Import(workbook).ValidationErrors);

            Assert.Contains("'N9'", results);
            Assert.Contains("Plastic", results);
        }

        [Fact]
        public void BlankQualityOfASteelMaterialGetsItsDefault()
        {
            // Blanks Quality for the only material, which is of type Steel; the import is expected
            // to fill it with S235 and report no errors.
            byte[] workbook = Edit(Export(new Version(2, 0, 0)), package => Cell(package, "StructuralMaterial", "Quality").Value = null);

            ExcelModel model = Import(workbook);

            Assert.Empty(model.ValidationErrors);
            Assert.Equal("S235", model.Objects.OfType<ExcelStructuralMaterial>().Single().Quality);
        }

        [Fact]
        public void BlankCoordinateDefinitionOfAPointLoadStillRangeChecksItsPosition()
        {
            var load = new ExcelStructuralPointAction { Name = "F1", LoadCase = "LC1", ForceAction = "OnBeam", ReferenceMember = "B1", Direction = "Z", Value = Force.FromKilonewtons(-10), CoordinateDefinition = "Relative", PositionX = 0.5 };
            byte[] workbook = Edit(Export(new Version(2, 0, 0), load), package =>
            {
                // The load was exported as Relative with x 0.5. Blanking the definition and
                // setting x to 2, outside 0 to 1, must still produce the range message.
                Cell(package, "StructuralPointAction", "Coordinate definition").Value = null;
                Cell(package, "StructuralPointAction", "Position x").Value = 2d;
            });

            string results = ValidationResult.Format(Import(workbook).ValidationErrors);

            Assert.Contains("must be between 0 and 1", results);
        }

        /// <summary>
        /// Overrides only the property name and the version, so the conversion under test is the
        /// base class's own.
        /// </summary>
        private sealed class EccentricityStep(string propertyName) : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length>
        {
            public override string PropertyName => propertyName;

            public override Version CompatibleWith => new Version(2, 0, 0);
        }

        [Fact]
        public void ImportCompatibilityStepReceivesTheQuantityAsOnExport()
        {
            var configuration = new ExcelStructuralCurveMemberConfiguration(new ExcelObjectPropertyCompatibilityResolver(new[] { new EccentricityStep("EccentricityEy"), new EccentricityStep("EccentricityEz") }));
            var member = new ExcelStructuralCurveMember();

            // A raw 15 from a 1.0.5 workbook under the metric system is expected to come out as 15
            // millimetres.
            configuration.Property(x => x.EccentricityEy).SetPropertyValue(member, 15d, SystemOfUnits.Metric, new Version(1, 0, 5), new Version(2, 0, 0));

            Assert.Equal(15d, member.EccentricityEy.Millimeters, 9);
        }

        [Fact]
        public void OlderTargetVersionLeavesOutTheColumnsItDidNotHave()
        {
            // Joins every row-1 header of the curve member sheet with '|', so a single Contains
            // call can check whether a column is present.
            string Headers(byte[] workbook)
            {
                using (var package = new ExcelPackage(new MemoryStream(workbook)))
                {
                    var sheet = package.Workbook.Worksheets["StructuralCurveMember"];
                    return string.Join("|", Enumerable.Range(1, sheet.Dimension.End.Column).Select(c => sheet.Cells[1, c].Text));
                }
            }

            Assert.Contains("Arbitrary definition", Headers(Export(new Version(2, 0, 0))));
            // The same model exported for version 1.0.0 must lack the column that a 2.0.0 export
            // writes.
            Assert.DoesNotContain("Arbitrary definition", Headers(Export(new Version(1, 0, 0))));
        }

        [Fact]
        public void EnumTextsAreReadBackAsTheirOwnMembers()
        {
            var mapper = new ExcelEnumMapper();

            // Converting an enum member to text and parsing it back must give that same member;
            // the second assertion pins the exact text written for one combination standard.
            Assert.Equal(DescriptionId.WideFlatBar, mapper.StringToEnum<DescriptionId?>(mapper.EnumToString(DescriptionId.WideFlatBar)));
            Assert.Equal("EN_ULTIMATE_LIMIT_STATE_ACCIDENTAL_SET_1", mapper.EnumToString(LoadCaseCombinationStandard.EnAccidental1));
        }
    }
}
