/*
 * Runs export and import round trips of analysis models against a local BimPlusServerHost started
 * once for the whole class. Each test signs in and creates a project of its own with one division,
 * so tests never share server data. Imports are compared with the originals by type and name,
 * including which objects each one references. The no-change comparison is detected by collecting
 * LogEvent messages during a second export. Other tests cover revisions, culture-independent
 * number formatting, 1D deformation results, the object converter and the web viewer format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BimPlusServer;
using GarveNor;
using GarveNor.Events;
using GarveNor.Exceptions;
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.BimPlus.DataAccess.Implementation;
using ModelExchanger.BimPlus.Integration.Bootstrapper;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.BimPlus
{
    /// <summary>
    /// xUnit creates one instance of this fixture for all tests in the class and disposes it after
    /// the last test. The server is therefore started once and stopped once.
    /// </summary>
    public sealed class BimPlusServerFixture : IDisposable
    {
        public BimPlusServerHost Server { get; } = BimPlusServerHost.Start("user", "secret");
        public void Dispose() => Server.Dispose();
    }

    public class BimPlusJobsTests : IClassFixture<BimPlusServerFixture>
    {
        /// <summary>
        /// Built from the BimPlus integration assembly and shared by all tests. Each test opens its
        /// own async scope from it.
        /// </summary>
        private static readonly IBootstrapper Bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(BimPlusModuleBootstrapper).Assembly);
        private readonly BimPlusServerHost server;

        public BimPlusJobsTests(BimPlusServerFixture fixture) => server = fixture.Server;

        /// <summary>
        /// Connection info for the fixture server's URL and team. Passing another password lets a
        /// test force a failed sign-in.
        /// </summary>
        private BimPlusApiConnectionInfo Info(string password = "secret") => new BimPlusApiConnectionInfo("user", password, false, server.ApiUrl, null, server.TeamSlug);

        /// <summary>As BimPlusBaseViewModel: sign in, then a new project with one division to export into.</summary>
        private async Task<BimPlusApiConnectionInfo> NewDivision(IScopedServiceProvider scope)
        {
            // Signs in and checks that the fixture's team is visible. It then creates a new
            // project with one division and records their ids in the connection info, where export
            // and import take the target from.
            var info = Info();
            var client = scope.GetService<IBimPlusClient>();
            await client.AuthenticateAsync(info, CancellationToken.None);
            Assert.Contains(await client.GetTeamsAsync(CancellationToken.None), team => team.Slug == server.TeamSlug);
            // The "N" format gives 32 hex digits with no hyphens. Every call therefore makes a
            // project with a name of its own, and tests do not collide on the shared server.
            var project = await client.CreateProject("P" + Guid.NewGuid().ToString("N"));
            var division = await client.CreateDivisionAsync(project, "D1", CancellationToken.None);
            Assert.Contains(await client.GetProjectsAsync(CancellationToken.None), p => p.Id == project.Id);
            Assert.Contains(await client.GetDivisionsAsync(project.Id, CancellationToken.None), d => d.Id == division.Id);
            // These ids must be set before the info is passed to an export or import service; the
            // tests below always call this method first.
            info.ProjectId = project.Id;
            info.DivisionId = division.Id;
            return info;
        }

        private static AnalysisModel ValidHouse(IScopedServiceProvider scope)
        {
            var service = scope.GetService<IAnalysisModelService>();
            AnalysisModel house = new House().Construct(service);
            service.ValidateModel(house);
            return house;
        }

        /// <summary>
        /// Builds "Property=Name" pairs, joined by commas, for every non-indexed property whose
        /// type is an analysis object. A null reference gives "Property=" with nothing after it.
        /// </summary>
        private static string References(IAnalysisObject analysisObject) =>
            string.Join(",", analysisObject.GetType().GetProperties()
                                           .Where(p => typeof(IAnalysisObject).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                                           .Select(p => p.Name + "=" + (p.GetValue(analysisObject) as IAnalysisObject)?.Name));

        private static void AssertSameObjectsAndReferences(AnalysisModel original, AnalysisModel copy)
        {
            // Originals are keyed by (type, name), keeping the first object on duplicates. A copy
            // with no matching original makes the lookup below throw KeyNotFoundException.
            var byName = original.GroupBy(o => (o.GetType(), o.Name)).ToDictionary(g => g.Key, g => g.First());
            // Only structural objects are compared. ProjectInformation and ModelInformation are
            // skipped.
            foreach (IAnalysisObject analysisObject in copy.OfType<IStructuralAnalysisObject>().Where(o => !(o is ProjectInformation) && !(o is ModelInformation)))
                Assert.Equal(References(byName[(analysisObject.GetType(), analysisObject.Name)]), References(analysisObject));
        }

        [Fact]
        public async Task WrongPasswordIsRefused()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                // The client reports the refused sign-in as a ModelExchangerException whose
                // message contains the HTTP status 401.
                var exception = await Assert.ThrowsAsync<ModelExchangerException>(() => scope.GetService<IBimPlusClient>().AuthenticateAsync(Info("wrong"), CancellationToken.None));
                Assert.Contains("401", exception.Message);
            }
        }

        [Fact]
        public async Task ExportOfAnUnchangedTextExportModelStopsAtTheComparison()
        {
            // The text export gives section sizes in centimetres, BimPlus gives them back in millimetres.
            AnalysisModel frame;
            // The frame is read with the text reader's own bootstrapper and scope. That scope is
            // closed before the BimPlus scope is opened.
            using (var textScope = new BootstrapperOrchestrator().GetBootstrapper(typeof(ModelExchanger.AdvanceDesign.Integration.Bootstrapper.AdvanceDesignModuleBootstrapper).Assembly).CreateThreadedScope())
            using (var stream = System.IO.File.OpenRead(System.IO.Path.Combine("AdvanceDesign", "frame.txt")))
                frame = textScope.GetService<ModelExchanger.AdvanceDesign.Conversion.Contracts.IAdvanceDesignReader>().Read(stream, AnalysisModelImportValidity.ThrowExceptionForInvalidModel).AnalysisModel;

            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                await scope.GetService<IBimPlusExportService>().ExportAsync(frame, info, CancellationToken.None);
                var messages = new List<string>();

                // The subscription wraps only the second export, so messages from the first export
                // are not collected. Disposing it ends the collection.
                using (scope.GetService<IEventService>().Subscribe<LogEvent>(e => messages.Add(e.Message)))
                    await scope.GetService<IBimPlusExportService>().ExportAsync(frame, info, CancellationToken.None);

                // The second export sends the same frame to the same division, and the exporter
                // logs that it found no changes.
                Assert.Contains(messages, m => m.Contains("no changes"));
            }
        }

        [Fact]
        public async Task HouseExportedImportedAndExportedWithARevision()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                AnalysisModel house = ValidHouse(scope);

                await scope.GetService<IBimPlusExportService>().ExportAsync(house, info, CancellationToken.None);
                AnalysisModel imported = await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);

                // Point supports on a beam, the rigid member, support deformations and the separate
                // internal-force results have no BimPlus object.
                Assert.Equal(352 - 17, imported.Count);
                // House has 352 objects and 17 of them do not come back, leaving 335 imported. The
                // objects that do come back must reference the same objects by name.
                AssertSameObjectsAndReferences(house, imported);
                // "Detailed" names no BimPlus level of detail, so none is claimed for it.
                Assert.Null(imported.ModelInformation.LevelOfDetail);

                // Moves the first node 1 m along X and validates again. The changed model is then
                // exported as revision R1 into the same division.
                var node = house.OfType<StructuralPointConnection>().First();
                node.X += Length.FromMeters(1);
                scope.GetService<IAnalysisModelService>().ValidateModel(house);
                await scope.GetService<IBimPlusExportWithRevisionService>().ExportAsync(house, info, new RevisionInfo("R1", "moved a node"), CancellationToken.None);

                var revisions = await scope.GetService<IBimPlusClient>().GetDivisionRevisionsAsync(info.DivisionId.Value, CancellationToken.None);
                // The division holds exactly one revision, and it is the one just written.
                Assert.Equal("R1", Assert.Single(revisions).Name);
                // A new connection info with the same project and division is used for this
                // import, instead of the one used for the export.
                var fresh = Info();
                fresh.ProjectId = info.ProjectId;
                fresh.DivisionId = info.DivisionId;
                AnalysisModel revised = await scope.GetService<IBimPlusImportService>().ImportAsync(fresh, CancellationToken.None);
                // The node is found again by Id, and its moved X must match to 6 decimals.
                Assert.Equal(node.X.Meters, revised.OfType<StructuralPointConnection>().Single(n => n.Id == node.Id).X.Meters, 6);
            }
        }

        [Fact]
        public async Task VaryingMemberSpansComeBackWhenExportedUnderAnotherCulture()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                AnalysisModel house = ValidHouse(scope);
                var culture = CultureInfo.CurrentCulture;
                // The finally block restores the caller's culture even when an export or an
                // assertion throws.
                try
                {
                    // Exported where the decimal separator is a comma, imported where it is a point.
                    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                    await scope.GetService<IBimPlusExportService>().ExportAsync(house, info, CancellationToken.None);
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    AnalysisModel imported = await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);

                    var spans = house.OfType<StructuralCurveMemberVarying>().Single().Segments.Select(segment => segment.Span);
                    // Spans are compared in order, so each segment must keep both its value and
                    // its position.
                    Assert.Equal(spans, imported.OfType<StructuralCurveMemberVarying>().Single().Segments.Select(segment => segment.Span));
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public async Task BeamDeformationResultsComeBackWithTheLengthOfTheDisplacementAsTotal()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                AnalysisModel house = ValidHouse(scope);
                var beam = house.OfType<StructuralCurveMember>().First();
                // The components 3, -4 and 0 mm have length sqrt(9 + 16 + 0) = 5 mm, the same as
                // the 5 mm total given here. The import is therefore expected to bring back a
                // total of 5 mm.
                var magnitude = new DeformationMagnitude1D(Length.FromMillimeters(3), Length.FromMillimeters(-4), Length.Zero, Length.FromMillimeters(5), Angle.Zero, Angle.Zero, Angle.Zero);
                // This replaces any results the first beam already had with a single deformation
                // result. It is given in local coordinates for the first load case and has one
                // section at 0.
                beam.Results = new Result1DBase[]
                {
                    new Deformation1D(beam.Name, house.OfType<StructuralLoadCase>().First().Name, LoadGroup.Characteristic, CoordinateSystem.Local, Angle.Zero, CurveLCSType.Default,
                                      Length.Zero, Length.Zero, Length.Zero, new[] { new Section(Length.Zero, magnitude) })
                };
                scope.GetService<IAnalysisModelService>().ValidateModel(house);

                await scope.GetService<IBimPlusExportService>().ExportAsync(house, info, CancellationToken.None);
                AnalysisModel imported = await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);

                var result = Assert.Single(imported.OfType<StructuralCurveMember>().Single(member => member.Name == beam.Name).Results);
                var section = Assert.Single(result.Sections);
                // The single section read back must report a UTotal of 5 mm, to 6 decimals.
                Assert.Equal(5, ((DeformationMagnitude1D)section.Magnitude).UTotal.Millimeters, 6);
            }
        }

        [Fact]
        public async Task ExportOfAnUnchangedModelStopsAtTheComparison()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                await scope.GetService<IBimPlusExportService>().ExportAsync(ValidHouse(scope), info, CancellationToken.None);
                AnalysisModel imported = await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);
                var messages = new List<string>();

                // The second export sends the imported model, not the original House. That model
                // must still compare as unchanged against the division.
                using (scope.GetService<IEventService>().Subscribe<LogEvent>(e => messages.Add(e.Message)))
                    await scope.GetService<IBimPlusExportService>().ExportAsync(imported, info, CancellationToken.None);

                Assert.Contains(messages, m => m.Contains("no changes"));
            }
        }

        /// <summary>Exports the House, changes one imported object, exports again and imports the result.</summary>
        private async Task<AnalysisModel> ExportChangedObject<T>(string name, Action<T> change) where T : IAnalysisObject
        {
            // Uses the same order as the no-change test: export, import, change, validate, export
            // again. The change must make the exporter write, so "no changes" must not be logged.
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var info = await NewDivision(scope);
                await scope.GetService<IBimPlusExportService>().ExportAsync(ValidHouse(scope), info, CancellationToken.None);
                AnalysisModel imported = await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);
                // Single throws unless exactly one object of type T has the given name.
                change(imported.OfType<T>().Single(o => o.Name == name));
                scope.GetService<IAnalysisModelService>().ValidateModel(imported);
                var messages = new List<string>();

                using (scope.GetService<IEventService>().Subscribe<LogEvent>(e => messages.Add(e.Message)))
                    await scope.GetService<IBimPlusExportService>().ExportAsync(imported, info, CancellationToken.None);

                Assert.DoesNotContain(messages, m => m.Contains("no changes"));
                // The second import reads back what the changed export wrote. The callers check
                // the changed property on its result.
                return await scope.GetService<IBimPlusImportService>().ImportAsync(info, CancellationToken.None);
            }
        }

        [Fact]
        public async Task ExportWritesAThermalLoadWhoseRelativeRangeChanged()
        {
            // The relative start of thermal load LT1 is set to 0.25 and must come back as 0.25.
            AnalysisModel back = await ExportChangedObject<StructuralCurveActionThermal>("LT1", thermal => thermal.StartPointRelative = 0.25);
            Assert.Equal(0.25, back.OfType<StructuralCurveActionThermal>().Single(o => o.Name == "LT1").StartPointRelative);
        }

        [Fact]
        public async Task ExportWritesAnEdgeConnectionWhoseCoordinateSystemChanged()
        {
            // The coordinate system of edge connection Sle3 is set to Global and must come back as
            // Global.
            AnalysisModel back = await ExportChangedObject<StructuralEdgeConnection>("Sle3", edge => edge.CoordinateSystem = CoordinateSystem.Global);
            Assert.Equal(CoordinateSystem.Global, back.OfType<StructuralEdgeConnection>().Single(o => o.Name == "Sle3").CoordinateSystem);
        }

        [Fact]
        public async Task ExportKeepsALoadGroupsLoadKindOutsideTheKnownSet()
        {
            // A FlexibleEnum made from a string outside the enum keeps that string in ValueOther.
            // After the round trip ValueOther must still read "Crane".
            AnalysisModel back = await ExportChangedObject<StructuralLoadGroup>("LG2", group => group.Load = new FlexibleEnum<Load>("Crane"));
            Assert.Equal("Crane", back.OfType<StructuralLoadGroup>().Single(o => o.Name == "LG2").Load.ValueOther);
        }

        [Fact]
        public void SupportsReadWithoutAnIdGetIdsOfTheirOwn()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                var converter = scope.GetService<IBimPlusObjectConverter>();
                // Each call converts a new API object that has only a name, a fixed element type
                // and empty attributes.
                Guid Read() => converter.ConvertFromBimPlusApiObject(new BimPlusApiObject { Id = Guid.NewGuid(), ElementType = new Guid("8E77B645-B4C9-42E0-8F36-2BC53931D483"), Name = "S", Attributes = new BimPlusApiObjectAttributes() }).Id;
                // The two conversions must give different Ids.
                Assert.NotEqual(Read(), Read());
            }
        }

        [Fact]
        public void WebViewerFormatOfTheHouseImportsBackToItsStructuralObjects()
        {
            using (var scope = Bootstrapper.CreateAsyncScope())
            {
                AnalysisModel house = ValidHouse(scope);

                var format = scope.GetService<IWebViewerExportService>().ConvertToWebViewerFormat(house);
                // Every child object must carry at least one attribute in Others, and the format
                // must contain geometry.
                Assert.All(format.Objects.Children, child => Assert.NotEmpty(child.Attributes.Others));
                Assert.NotEmpty(format.Geometry.Objects);

                AnalysisModel back = scope.GetService<IWebViewerImportService>().Import(format.Objects);
                // Importing the objects part gives back one analysis object per child. These
                // objects must reference the same objects by name as in House.
                Assert.Equal(format.Objects.Children.Count, back.Count);
                AssertSameObjectsAndReferences(house, back);
            }
        }
    }
}
