/*
 * Checks the workbook writer and reader: round trips of the House and small models, versions
 * 1.0.5, 2.0.0 and an unsupported 3.0.0, culture-dependent unit text, zero- or one-based edge
 * indexes and workbooks edited by hand. Write and Read are internal helpers that each open a
 * threaded scope of their own from one shared bootstrapper. Edited workbooks are made by opening
 * the written bytes with OfficeOpenXml, changing cells in the first data row, found by their
 * header text in row 1, and saving back to bytes. The test then either asserts on the imported
 * model or on the validation errors.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GarveNor.Exceptions;
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Excel.Integration.Bootstrapper;
using ModelExchanger.Tests.AnalysisDataModel;
using OfficeOpenXml;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.Excel
{
    public class ExcelConversionTests
    {
        /// <summary>
        /// Built once from the workbook integration assembly. Every helper below opens and disposes
        /// its own scope from it.
        /// </summary>
        private static readonly IBootstrapper Bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(ExcelModuleBootstrapper).Assembly);

        /// <summary>As ExcelExportViewModel.Export: model information if missing, validation, then the writer.</summary>
        internal static byte[] Write(AnalysisModel model, Version version)
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
            using (var stream = new MemoryStream())
            {
                var service = scope.GetService<IAnalysisModelService>();
                // Adds model information to the caller's model when it has none, so the model
                // passed in is changed by this call.
                if (model.ModelInformation == null)
                    service.AddItemToModel(model, new ModelInformation(Guid.NewGuid(), "Analytical model"));
                service.ValidateModel(model);
                // Validation and enforcement both run before the writer gets the model.
                model.EnforceModelValidity();
                scope.GetService<IExcelWriter>().Write(stream, model, version);
                // The stream is copied to an array before the using blocks dispose it.
                return stream.ToArray();
            }
        }

        /// <summary>As ExcelImportViewModel.Validate.</summary>
        internal static ImportResult Read(byte[] workbook, AnalysisModelImportValidity validity, bool zeroBasedEdgeIndexes = true)
        {
            // The import control passes on both the validity mode and whether surface-edge indexes
            // in the workbook count from 0 or from 1.
            using (var scope = Bootstrapper.CreateThreadedScope())
                return scope.GetService<IExcelReader>().Read(new MemoryStream(workbook), new ExcelImportControl { Validity = validity, AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased = zeroBasedEdgeIndexes });
        }

        private static AnalysisModel SmallModel()
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
            {
                var model = new AnalysisModel();
                // The model outlives the scope that filled it and is used after that scope has
                // been disposed.
                scope.GetService<IAnalysisModelService>().AddItemsToModel(model, new SmallModel().Items);
                return model;
            }
        }

        private static AnalysisModel House()
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
                return new House().Construct(scope.GetService<IAnalysisModelService>());
        }

        [Fact]
        public void HouseWrittenToAWorkbookAndReadBackKeepsItsObjectsNamesAndReferences()
        {
            AnalysisModel house = House();

            // The House is written at version 2.0.0 and read back in the mode that throws on an
            // invalid model.
            AnalysisModel imported = Read(Write(house, new Version(2, 0, 0)), AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel;

            // The workbook has no sheet or column for 34 of the House's objects (thermal curve actions,
            // support deformations, internal-force results, loads on opening and subregion edges, ...).
            Assert.Equal(318, imported.Count);
            // Originals are keyed by (type, name) with the first kept on duplicates. Every
            // imported object must have such an original, or the lookup below throws.
            var byName = house.GroupBy(o => (o.GetType(), o.Name)).ToDictionary(g => g.Key, g => g.First());
            foreach (IAnalysisObject copy in imported)
            {
                IAnalysisObject original = byName[(copy.GetType(), copy.Name)];
                // For each non-indexed property that holds an analysis object, the referenced
                // names must match; a null reference on both sides also matches.
                foreach (var property in copy.GetType().GetProperties().Where(p => typeof(IAnalysisObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0))
                    Assert.Equal((property.GetValue(original) as IAnalysisObject)?.Name, (property.GetValue(copy) as IAnalysisObject)?.Name);
            }
            var beam = imported.OfType<StructuralCurveMember>().First();
            Assert.Equal(((StructuralCurveMember)byName[(beam.GetType(), beam.Name)]).CrossSection.Name, beam.CrossSection.Name);
            var node = imported.OfType<StructuralPointConnection>().First();
            // Spot checks one value and one reference directly: the first beam's cross-section
            // name, and the first node's Z to 6 decimals.
            Assert.Equal(((StructuralPointConnection)byName[(node.GetType(), node.Name)]).Z.Meters, node.Z.Meters, 6);
        }

        [Fact]
        public void SurfaceEdgeIndexesAreReadZeroOrOneBased()
        {
            byte[] workbook = Write(House(), new Version(2, 0, 0));

            // The same bytes are read twice: once as zero-based, which throws on an invalid model,
            // and once as one-based, which allows one.
            var zeroBased = Read(workbook, AnalysisModelImportValidity.ThrowExceptionForInvalidModel, true).AnalysisModel.OfType<RelConnectsSurfaceEdge>().ToDictionary(r => r.Name, r => r.Edge);
            var oneBased = Read(workbook, AnalysisModelImportValidity.AllowInvalidModel, false).AnalysisModel.OfType<RelConnectsSurfaceEdge>().ToDictionary(r => r.Name, r => r.Edge);

            // Guards the check below, which would pass with no entries at all.
            Assert.NotEmpty(oneBased);
            // Read as one-based, each edge index comes back one lower than when read as
            // zero-based. For example, a stored 2 reads as 2 zero-based and as 1 one-based.
            Assert.All(oneBased, edge => Assert.Equal(zeroBased[edge.Key] - 1, edge.Value));
        }

        [Fact]
        public void ARibHoldingADeformationResultIsWritten()
        {
            var small = new SmallModel();
            // Four corner nodes of a 4 × 3 m rectangle, named S0 to S3, at z = 0.
            var corners = new[] { (0d, 0d), (4d, 0d), (4d, 3d), (0d, 3d) }
                .Select((xy, i) => new StructuralPointConnection(Guid.NewGuid(), "S" + i, Length.FromMeters(xy.Item1), Length.FromMeters(xy.Item2), Length.Zero)).ToArray();
            // Edge i runs from corner i to corner (i + 1) mod 4, so the last edge closes the loop
            // back to S0.
            var edges = Enumerable.Range(0, 4).Select(i => new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { corners[i], corners[(i + 1) % 4] })).ToArray();
            var surface = new StructuralSurfaceMember(Guid.NewGuid(), "SM1", edges, small.Material, Length.FromMeters(0.2));
            // The rib lies along the first edge of the 0.2 m surface and holds one deformation
            // result with no sections.
            var rib = new StructuralCurveMemberRib(Guid.NewGuid(), "RB1", new[] { edges[0] }, small.CrossSection, surface)
            {
                WidthLeftForCheckLength = Length.FromMeters(1), WidthRightForCheckLength = Length.FromMeters(1),
                WidthLeftForForcesLength = Length.FromMeters(1), WidthRightForForcesLength = Length.FromMeters(1),
                Results = new Result1DBase[] { new Deformation1D("RB1", "LC1", LoadGroup.Characteristic, CoordinateSystem.Local, Angle.Zero, CurveLCSType.Default, Length.Zero, Length.Zero, Length.Zero, new Section[0]) }
            };
            small.Items.AddRange(corners);
            small.Items.AddRange(new IAnalysisObject[] { surface, rib });
            var model = new AnalysisModel();
            using (var scope = Bootstrapper.CreateThreadedScope())
                Assert.All(scope.GetService<IAnalysisModelService>().AddItemsToModel(model, small.Items), added => Assert.True(added.Value));

            AnalysisModel imported = Read(Write(model, new Version(2, 0, 0)), AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel;

            // The test expects the original rib to hold no results after Write. The rib itself
            // still comes back from the workbook exactly once.
            Assert.Empty(rib.Results);
            Assert.Single(imported.OfType<StructuralCurveMemberRib>());
        }

        [Fact]
        public void CrossSectionParametersAreWrittenAndReadUnderACultureWithLocalizedUnitAbbreviations()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The culture is switched before Write runs, so both the written unit text and the
            // reading of it happen under it. The finally block restores it.
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                AnalysisModel imported = Read(Write(SmallModel(), new Version(2, 0, 0)), AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel;

                // The two parameters of the small model's cross section, rounded to 6 decimals in
                // metres, must come back as 0.3 and 0.5.
                Assert.Equal(new[] { 0.3, 0.5 }, imported.OfType<StructuralParametricCrossSection>().Single().Parameters.Select(p => Math.Round(p.Meters, 6)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TaperedSegmentWithASpaceAfterTheCommaIsRead()
        {
            AnalysisModel model = SmallModel();
            var start = model.OfType<StructuralParametricCrossSection>().Single();
            // A second rectangular section, R2, shares the first section's material. One varying
            // member then tapers from the first section to R2 over a single segment.
            var end = new StructuralParametricCrossSection(Guid.NewGuid(), "R2", start.Material, ProfileLibraryId.Rectangle, new[] { Length.FromMeters(0.3), Length.FromMeters(0.8) });
            using (var scope = Bootstrapper.CreateThreadedScope())
                scope.GetService<IAnalysisModelService>().AddItemsToModel(model, new IAnalysisObject[] { end, new StructuralCurveMemberVarying(Guid.NewGuid(), "AD1", new[] { new ArbitraryDefinitionSegment(start, end, 1d, CurveAlignment.Centre) }) });
            byte[] workbook;
            using (var package = new ExcelPackage(new MemoryStream(Write(model, new Version(2, 0, 0)))))
            {
                var sheet = package.Workbook.Worksheets["StructuralCurveMemberVarying"];
                // Row 1 holds headers. This finds the column headed "Cross sections 1" on the
                // sheet of varying members.
                int column = Enumerable.Range(1, sheet.Dimension.End.Column).First(c => sheet.Cells[1, c].Text == "Cross sections 1");
                // Row 2 is the first data row, the only varying member here. Its two section names
                // are written with a space after the comma.
                sheet.Cells[2, column].Value = "R1, R2";
                workbook = package.GetAsByteArray();
            }

            var segment = Read(workbook, AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel.OfType<StructuralCurveMemberVarying>().Single().Segments.Single();

            // The begin and end sections must be resolved by name as R1 and R2, despite the space.
            Assert.Equal(("R1", "R2"), (segment.CrossSectionBegin.Name, segment.CrossSectionEnd.Name));
        }

        [Fact]
        public void FormCodeSurvivesAWorkbookOfVersion105()
        {
            AnalysisModel model = SmallModel();
            var section = new StructuralManufacturedCrossSection(Guid.NewGuid(), "M1", model.OfType<StructuralMaterial>().Single(), "Omega", FormCode.ColdFormedOmegaSection, DescriptionId.EuropeanIBeam);
            using (var scope = Bootstrapper.CreateThreadedScope())
                scope.GetService<IAnalysisModelService>().AddItemToModel(model, section);

            // Written and read at the older version 1.0.5; the form code of the manufactured
            // section must survive.
            AnalysisModel imported = Read(Write(model, new Version(1, 0, 5)), AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel;

            Assert.Equal(FormCode.ColdFormedOmegaSection, imported.OfType<StructuralManufacturedCrossSection>().Single().FormCode);
        }

        [Fact]
        public void UnsupportedVersionIsRefused()
        {
            // Write throws ArgumentException for version 3.0.0, and the message names that
            // version.
            var exception = Assert.Throws<ArgumentException>(() => Write(SmallModel(), new Version(3, 0, 0)));

            Assert.Contains("3.0.0", exception.Message);
        }

        [Fact]
        public void BrokenReferenceThrowsOrComesBackWithValidationResults()
        {
            byte[] workbook;
            using (var package = new ExcelPackage(new MemoryStream(Write(SmallModel(), new Version(2, 0, 0)))))
            {
                var sheet = package.Workbook.Worksheets["StructuralCrossSection"];
                int column = Enumerable.Range(1, sheet.Dimension.End.Column).First(c => sheet.Cells[1, c].Text == "Material");
                // The first cross section's material is replaced with a name that exists nowhere
                // in the workbook.
                sheet.Cells[2, column].Value = "NoSuchMaterial";
                workbook = package.GetAsByteArray();
            }

            // In throw mode the broken reference surfaces as a ModelExchangerException with a
            // ValidationException inside.
            var exception = Assert.Throws<ModelExchangerException>(() => Read(workbook, AnalysisModelImportValidity.ThrowExceptionForInvalidModel));
            Assert.IsType<ValidationException>(exception.InnerException);

            // In allow mode the same workbook is read without throwing, and one of the errors
            // names the unknown material.
            ImportResult result = Read(workbook, AnalysisModelImportValidity.AllowInvalidModel);
            Assert.Contains(result.Errors, e => e.ToString().Contains("NoSuchMaterial"));
        }

        [Fact]
        public void LoadVectorWithTwoPartsComesBackAsValidationResults()
        {
            byte[] workbook;
            using (var package = new ExcelPackage(new MemoryStream(Write(House(), new Version(2, 0, 0)))))
            {
                foreach (var sheet in new[] { package.Workbook.Worksheets["StructuralPointActionFree"], package.Workbook.Worksheets["StructuralCurveActionFree"] })
                {
                    // Matches headers by prefix, so a header that carries extra text after the
                    // name is still found.
                    int Column(string header) => Enumerable.Range(1, sheet.Dimension.End.Column).First(c => sheet.Cells[1, c].Text.StartsWith(header));
                    sheet.Cells[2, Column("Direction")].Value = "Vector";
                    sheet.Cells[2, Column("Value")].Value = null;
                    // The first action on each sheet gets direction "Vector", no value and a
                    // vector with two parts.
                    sheet.Cells[2, Column("Vector")].Value = "(1;0)";
                }
                workbook = package.GetAsByteArray();
            }

            ImportResult result = Read(workbook, AnalysisModelImportValidity.AllowInvalidModel);

            // Each sheet produces its own error that names the action type and asks for all 3
            // parts.
            Assert.Contains(result.Errors, e => e.ToString().Contains("StructuralPointActionFree") && e.ToString().Contains("specify all 3 parts"));
            Assert.Contains(result.Errors, e => e.ToString().Contains("StructuralCurveActionFree") && e.ToString().Contains("specify all 3 parts"));
        }
    }
}
