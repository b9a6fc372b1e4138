/*
 * Checks that the example House model and the test model builder produce valid models with the
 * expected object counts. It also checks that the fluent builders keep what they are given and
 * resolve conflicting settings in a fixed way, and that the surface free-load parser turns
 * malformed items into nulls. Only the two model tests use a dependency-injection scope, taken
 * from one bootstrapper built from the JSON integration assembly; the builder and parser tests
 * construct their objects directly.
 */
using System.Linq;
using GarveNor.IOC;
using Json.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.DataBuilders.Integration;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Implementation.Parsers;
using UnitsNet;
using Xunit;

namespace ModelExchanger.Tests.AnalysisDataModel
{
    public class HouseAndBuildersTests
    {
        /// <summary>
        /// Built once for the whole class and shared by all tests. Each test opens its own threaded
        /// scope from it and disposes that scope when done, so services never leak between tests.
        /// </summary>
        private static readonly IBootstrapper Bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly);

        [Fact]
        public void HouseConstructsAValidModelWithEveryExample()
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
            {
                var service = scope.GetService<IAnalysisModelService>();

                AnalysisModel house = new House().Construct(service);
                // The model is made valid before the service is asked to validate it, so the
                // assertion below checks the model after enforcement.
                house.EnforceModelValidity();

                Assert.True(service.ValidateModel(house));
                // 352 is the total over every type. The per-type counts below cover only part of
                // it: 123 + 38 + 11 + 2 = 174.
                Assert.Equal(352, house.Count);
                Assert.Equal(123, house.OfType<StructuralPointConnection>().Count());
                Assert.Equal(38, house.OfType<StructuralCurveMember>().Count());
                Assert.Equal(11, house.OfType<StructuralSurfaceMember>().Count());
                Assert.Equal(2, house.OfType<StructuralLoadCombination>().Count());
                Assert.NotNull(house.ProjectInformation);
                Assert.NotNull(house.ModelInformation);
            }
        }

        [Fact]
        public void IntegrationTestModelBuilderBuildsAValidModel()
        {
            using (var scope = Bootstrapper.CreateThreadedScope())
            {
                var service = scope.GetService<IAnalysisModelService>();

                // The builder receives the scoped service, so it must be used while the scope is
                // still open.
                AnalysisModel model = new SenIntegrationTestModelBuilder(service).CreateModel(true);

                Assert.True(service.ValidateModel(model));
                Assert.Equal(88, model.Count);
            }
        }

        [Fact]
        public void ReinforcementDesignBuiltWithSectionsKeepsThem()
        {
            var sections = new[] { new Section(Length.Zero, new ReinforcementDesignMagnitude1D()), new Section(Length.FromMeters(1), new ReinforcementDesignMagnitude1D()) };

            // Assert.Same checks that the built result holds the very array passed in, the same
            // instance and not a copy with equal contents.
            Assert.Same(sections, ReinforcementDesign1DBuilder.Setup().WithSections(sections).Build().Sections);
        }

        [Theory]
        [InlineData(BoundaryNodeCondition.Fixed)]
        [InlineData(BoundaryNodeCondition.Hinged)]
        [InlineData(BoundaryNodeCondition.Sliding)]
        public void SupportBuiltWithABoundaryConditionPresetHasThatCondition(BoundaryNodeCondition condition)
        {
            Assert.Equal(condition, StructuralPointSupportBuilder.Setup().WithBoundaryCondition(condition).Build().DetermineBoundaryNodeCondition());
            // The rigid-cross connection is checked only for Fixed and Hinged. Sliding is asserted
            // for the point support alone.
            if (condition != BoundaryNodeCondition.Sliding)
                Assert.Equal(condition, RelConnectsRigidCrossBuilder.Setup().WithBoundaryCondition(condition).Build().DetermineBoundaryNodeCondition());
        }

        [Fact]
        public void LoadCombinationWithANationalStandardIsOfTheNationalStandardCategory()
        {
            // A combination created with no settings reports AccordingNationalStandard as its
            // category.
            Assert.Equal(LoadCaseCombinationCategory.AccordingNationalStandard, StructuralLoadCombinationBuilder.Create().Category);
            // The national standard is set after an explicit UltimateLimitState category, and the
            // reported category is still AccordingNationalStandard.
            Assert.Equal(LoadCaseCombinationCategory.AccordingNationalStandard, StructuralLoadCombinationBuilder.Setup()
                .WithCategory(LoadCaseCombinationCategory.UltimateLimitState).WithNationalStandard(LoadCaseCombinationStandard.EnUlsSetC).Build().Category);
        }

        [Fact]
        public void FreeLoadSwitchedFromAVectorBackToAnAxisBuilds()
        {
            var q = ForcePerLength.FromKilonewtonsPerMeter(-1);
            // The direction vector is set first and an axis is chosen after it. The later
            // WithDirection call decides the result, Z.
            Assert.Equal(ActionDirection.Z, StructuralCurveActionFreeBuilder.Setup()
                .WithDirectionVector(ForcePerLength.Zero, ForcePerLength.Zero, q, ForcePerLength.Zero, ForcePerLength.Zero, q)
                .WithDirection(ActionDirection.Z).Build().Direction);
            Assert.Equal(ActionDirection.Z, StructuralPointActionFreeBuilder.Setup()
                .WithDirectionVector(Force.Zero, Force.Zero, Force.FromKilonewtons(-1)).WithDirection(ActionDirection.Z).Build().Direction);
        }

        [Fact]
        public void PointLoadSwitchedFromAVectorToAValueKeepsTheValueAlongAnAxis()
        {
            // A vector along Z is followed by a plain value of -2 kN. The asserts below record
            // which axis each action type ends on once the value replaces the vector.
            var free = StructuralPointActionFreeBuilder.Setup()
                .WithDirectionVector(Force.Zero, Force.Zero, Force.FromKilonewtons(-1)).WithValue(Force.FromKilonewtons(-2)).Build();
            var onEdge = StructuralPointActionOnEdgeBuilder.Setup()
                .WithDirectionVector(Force.Zero, Force.Zero, Force.FromKilonewtons(-1)).WithValue(Force.FromKilonewtons(-2)).Build();

            // The free action ends on Y and the on-edge action on X, although the vector pointed
            // along Z. The value itself stays at -2 kN.
            Assert.Equal(ActionDirection.Y, free.Direction);
            Assert.Equal(-2, free.Value.Value.Kilonewtons, 9);
            Assert.Equal(ActionDirection.X, onEdge.Direction);
        }

        [Fact]
        public void SurfaceFreeLoadParserReadsGoodItemsAndNullsMalformedOnes()
        {
            // Trace of this input: "C1: 2.5" gives key 1 with 2.5 kN/m², and "C3:4" gives key 3.
            // "7" has no key, "Cx:1" has a key that is not a number, and "C2:abc" has a value that
            // is not a number; these three give null.
            var items = new SurfaceActionFreeLoadParser().ReadSurfaceFreeLoad("C1: 2.5; C3:4; 7; Cx:1; C2:abc").ToList();

            // Malformed items still produce an entry, a null, rather than being dropped. The list
            // therefore has one entry per semicolon-separated item.
            Assert.Equal(5, items.Count);
            // Each item is nullable, so .Value unwraps it before the key and the magnitude are
            // read.
            Assert.Equal(1, items[0].Value.Key);
            Assert.Equal(2.5, items[0].Value.Value.KilonewtonsPerSquareMeter, 9);
            Assert.Equal(3, items[1].Value.Key);
            // Items 2 to 4 are the three malformed ones in the input string.
            Assert.All(items.Skip(2), item => Assert.Null(item));
        }
    }
}
